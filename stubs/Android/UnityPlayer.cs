// Stand-ins for the Java classes of the Unity Android player and the Android SDK that the game
// reaches through AndroidJavaClass/AndroidJavaObject:
//   com.unity3d.player.UnityPlayer  - its static currentActivity, and UnitySendMessage, which
//                                     Java plug-ins use to call a method on a scene object;
//   android.app.Activity            - the game's activity (com.unity3d.player.UnityPlayerActivity):
//                                     startActivity records the intent for the host;
//   android.content.Intent          - an explicit intent: target class and string extras.
using System.Collections.Generic;
using UnityEngine;

namespace com.unity3d.player
{
    public class UnityPlayer
    {
        public static android.app.Activity currentActivity = new android.app.Activity();

        /// <summary>
        /// Calls method(arg) on the scene object named objectName on the main thread at the start
        /// of the next frame, as the Unity player does for messages from Java. A missing object is
        /// reported in the log and the message dropped.
        /// </summary>
        public static void UnitySendMessage(string objectName, string method, string arg)
        {
            Engine.Post(() =>
            {
                GameObject target = GameObject.Find(objectName);
                if (target == null)
                {
                    if (Engine.Log != null) Engine.Log("UnitySendMessage: object " + objectName + " not found (" + method + ")");
                    return;
                }
                target.SendMessage(method, arg);
            });
        }
    }
}

namespace android.app
{
    public class Activity
    {
        /// <summary>Every intent started, as it was when started (oldest first).</summary>
        public static readonly List<android.content.Intent> StartedIntents = new List<android.content.Intent>();

        public void startActivity(android.content.Intent intent)
        {
            StartedIntents.Add(intent.Copy());
        }

        /// <summary>The application object; the activity stands in for it and for its context.</summary>
        public Activity getApplication() { return this; }

        public Activity getApplicationContext() { return this; }
    }
}

namespace android.content
{
    public class Intent
    {
        public string PackageName { get; private set; }
        public string ClassName { get; private set; }
        public Dictionary<string, object> Extras { get; private set; }

        public Intent() { Extras = new Dictionary<string, object>(); }

        public Intent setClassName(string packageName, string className)
        {
            PackageName = packageName;
            ClassName = className;
            return this;
        }

        public Intent putExtra(string name, object value)
        {
            Extras[name] = value;
            return this;
        }

        internal Intent Copy()
        {
            return new Intent { PackageName = PackageName, ClassName = ClassName, Extras = new Dictionary<string, object>(Extras) };
        }
    }
}
