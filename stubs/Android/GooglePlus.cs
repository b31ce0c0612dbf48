// Stand-ins for the game's own Java plug-in classes in com.plugin.googleplus:
//   GooglePlus     - after init(activity), tryGettingEmail() answers the signed-in Google
//                    profile as JSON through UnitySendMessage("UserInfo", "SubmitUserGoogleInfo");
//   BBCallReceiver - a phone-state broadcast receiver; while registered, each phone state the
//                    host reports (PhoneState) goes to UnitySendMessage("CallHandler", "handleMessage").
using System;
using System.Collections.Generic;
using System.Text.Json;
using GooglePlayGames;
using com.unity3d.player;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace com.plugin.googleplus
{
    public class GooglePlus
    {
        /// <summary>The Google profile's further fields (id and name are the signed-in player's).</summary>
        public static readonly Dictionary<string, string> ProfileDetails = new Dictionary<string, string>
        {
            { "email", "local-player@localhost" },
            { "gender", "" },
            { "birthday", "" },
        };

        android.app.Activity activity;

        public void init(android.app.Activity a)
        {
            activity = a;
        }

        /// <summary>Answers the profile when a Google account is signed in; otherwise logs why not.</summary>
        public void tryGettingEmail()
        {
            if (activity == null) throw new InvalidOperationException("GooglePlus.init(activity) was not called");
            ILocalUser user = PlayGamesPlatform.Instance.localUser;
            if (!user.authenticated)
            {
                if (Engine.Log != null) Engine.Log("GooglePlus: no Google account signed in; no profile sent");
                return;
            }
            Dictionary<string, string> profile = new Dictionary<string, string>
            {
                { "id", user.id },
                { "name", user.userName },
            };
            foreach (KeyValuePair<string, string> p in ProfileDetails) profile[p.Key] = p.Value;
            UnityPlayer.UnitySendMessage("UserInfo", "SubmitUserGoogleInfo", JsonSerializer.Serialize(profile));
        }
    }

    public class BBCallReceiver
    {
        /// <summary>Whether the game has registered the receiver (host reading).</summary>
        public static bool Registered { get; private set; }

        public static void registerBroadcastReceiver(android.app.Activity activity) { Registered = true; }

        public static void unregisterBroadcastReceiver(android.app.Activity activity) { Registered = false; }

        /// <summary>
        /// Host hook: the phone's call state changes ("EXTRA_STATE_RINGING", "EXTRA_STATE_OFFHOOK",
        /// "EXTRA_STATE_IDLE" or "Unknown"). Delivered only while the receiver is registered.
        /// </summary>
        public static void PhoneState(string state)
        {
            if (Registered) UnityPlayer.UnitySendMessage("CallHandler", "handleMessage", state);
        }
    }
}
