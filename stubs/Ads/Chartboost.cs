// Stand-in for the Chartboost plug-in's binding (Chartboost.CBBinding): interstitials and the
// "more apps" page are cached per location and shown from the cache; every show is recorded in
// CBBinding.Shown for the host.
using System.Collections.Generic;

namespace Chartboost
{
    public static class CBBinding
    {
        public const string MoreApps = "MoreApps";

        /// <summary>What was shown, oldest first: interstitial locations, or "MoreApps".</summary>
        public static readonly List<string> Shown = new List<string>();

        static readonly HashSet<string> cached = new HashSet<string>();
        static bool started;

        public static void init(string appId, string appSignature) { started = true; }

        public static bool hasCachedInterstitial(string location)
        {
            return cached.Contains(location);
        }

        public static void cacheInterstitial(string location)
        {
            if (started) cached.Add(location);
        }

        /// <summary>Shows the location's interstitial (a cached one is used up).</summary>
        public static void showInterstitial(string location)
        {
            if (!started) return;
            cached.Remove(location);
            Shown.Add(location);
        }

        public static void cacheMoreApps()
        {
            if (started) cached.Add(MoreApps);
        }

        public static void showMoreApps()
        {
            if (!started) return;
            cached.Remove(MoreApps);
            Shown.Add(MoreApps);
        }
    }
}
