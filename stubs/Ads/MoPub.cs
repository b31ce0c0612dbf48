// Stand-in for the MoPub Android plug-in (MoPubAndroid, MoPubAdPlacement): one banner and one
// interstitial ad unit whose state is kept for the host to read.
public enum MoPubAdPlacement
{
    TopLeft,
    TopCenter,
    TopRight,
    Centered,
    BottomLeft,
    BottomCenter,
    BottomRight,
}

public static class MoPubAndroid
{
    /// <summary>The banner's ad unit, or null when there is no banner.</summary>
    public static string BannerAdUnit { get; private set; }
    public static MoPubAdPlacement BannerPlacement { get; private set; }
    public static bool BannerHidden { get; private set; }
    public static bool BannerShown { get { return BannerAdUnit != null && !BannerHidden; } }

    /// <summary>The interstitial ad unit loaded and not yet shown, or null.</summary>
    public static string InterstitialReady { get; private set; }
    public static int InterstitialsShown { get; private set; }

    public static void createBanner(string adUnitId, MoPubAdPlacement placement)
    {
        BannerAdUnit = adUnitId;
        BannerPlacement = placement;
        BannerHidden = false;
    }

    public static void hideBanner(bool shouldHide)
    {
        BannerHidden = shouldHide;
    }

    public static void destroyBanner()
    {
        BannerAdUnit = null;
    }

    public static void requestInterstitalAd(string adUnitId)
    {
        InterstitialReady = adUnitId;
    }

    /// <summary>Shows the loaded interstitial; nothing when none was requested.</summary>
    public static void showInterstitalAd()
    {
        if (InterstitialReady == null) return;
        InterstitialReady = null;
        InterstitialsShown++;
    }
}
