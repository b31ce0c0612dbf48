// Stand-in for the AdColony plug-in (static AdColony class: Configure, IsVideoAvailable,
// ShowV4VC and the OnAdAvailabilityChange / OnV4VCResult delegates). Whether a rewarded video is
// ready is a host setting (VideoAvailable); a shown video is watched to the end and rewards on the
// next frame through OnV4VCResult.
using System.Collections.Generic;
using UnityEngine;

public static class AdColony
{
    public delegate void AdAvailabilityChangeDelegate(bool available, string zoneId);
    public delegate void V4VCResultDelegate(bool success, string currencyName, int amount);

    public static AdAvailabilityChangeDelegate OnAdAvailabilityChange;
    public static V4VCResultDelegate OnV4VCResult;

    /// <summary>The virtual currency the zones reward, one unit per video.</summary>
    public static string CurrencyName = "Diamond";

    /// <summary>Zones whose video was shown, oldest first.</summary>
    public static readonly List<string> VideosShown = new List<string>();

    static readonly List<string> zones = new List<string>();
    static bool videoAvailable;

    /// <summary>
    /// Host hook: whether a rewarded video is ready. A change is announced to OnAdAvailabilityChange
    /// for each configured zone on the next frame.
    /// </summary>
    public static bool VideoAvailable
    {
        get { return videoAvailable; }
        set
        {
            if (videoAvailable == value) return;
            videoAvailable = value;
            foreach (string zone in zones.ToArray())
                Engine.Post(() => { if (OnAdAvailabilityChange != null) OnAdAvailabilityChange(value, zone); });
        }
    }

    public static void Configure(string appVersion, string appId, params string[] zoneIds)
    {
        zones.Clear();
        zones.AddRange(zoneIds);
    }

    public static bool IsVideoAvailable(string zoneId)
    {
        return videoAvailable && zones.Contains(zoneId);
    }

    /// <summary>Plays the zone's rewarded video when one is ready; false (and no reward) otherwise.</summary>
    public static bool ShowV4VC(bool popupResult, string zoneId)
    {
        if (!IsVideoAvailable(zoneId)) return false;
        VideosShown.Add(zoneId);
        Engine.Post(() => { if (OnV4VCResult != null) OnV4VCResult(true, CurrencyName, 1); });
        return true;
    }
}
