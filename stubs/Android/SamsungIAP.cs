// Stand-in for the Samsung in-app-purchase Java plug-in (Java class
// com.plugin.samsungiap.SamsungIAP), reached with new AndroidJavaObject("com.plugin.samsungiap.SamsungIAP").
// No payment can be made on this machine: every purchase is answered unpaid, on the next frame,
// with UnitySendMessage("IAPSamsungManager", "purchasedItemFailure", <reason>). Only a test's own
// code may set AnswerPaidForTest, which makes it answer "purchasedItemSuccess" with the item id.
using System.Collections.Generic;
using com.unity3d.player;

namespace com.plugin.samsungiap
{
    public class SamsungIAP
    {
        /// <summary>For tests only: answer purchases as paid.</summary>
        public static bool AnswerPaidForTest;

        /// <summary>Item ids of every purchase asked for, oldest first.</summary>
        public static readonly List<string> Requests = new List<string>();

        public void purchaseItem(string itemId)
        {
            Requests.Add(itemId);
            if (AnswerPaidForTest)
                UnityPlayer.UnitySendMessage("IAPSamsungManager", "purchasedItemSuccess", itemId);
            else
                UnityPlayer.UnitySendMessage("IAPSamsungManager", "purchasedItemFailure",
                    "Purchase of " + itemId + " not completed: no payment can be made on this device");
        }
    }
}
