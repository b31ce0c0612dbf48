// Stand-in for the Google Mobile Ads (AdMob) plug-in's banner API (GoogleMobileAds.Api:
// BannerView, AdSize, AdPosition, AdRequest). No ad network here: a banner counts as loaded once
// LoadAd is called and is on screen while loaded and not hidden, as AdMob shows a
// banner as soon as it loads. BannerView.BannerShown tells the host whether any banner is showing.
using System.Collections.Generic;

namespace GoogleMobileAds.Api
{
    public enum AdPosition
    {
        Top,
        Bottom,
    }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize(320, 50);

        public AdSize(int width, int height) { Width = width; Height = height; }
        public int Width { get; private set; }
        public int Height { get; private set; }
    }

    public class AdRequest
    {
        AdRequest() { }

        public class Builder
        {
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class BannerView
    {
        static readonly List<BannerView> live = new List<BannerView>();
        static readonly object liveLock = new object();

        bool loaded, hidden;

        public BannerView(string adUnitId, AdSize size, AdPosition position)
        {
            AdUnitId = adUnitId; Size = size; Position = position;
            lock (liveLock) live.Add(this);
        }

        public string AdUnitId { get; private set; }
        public AdSize Size { get; private set; }
        public AdPosition Position { get; private set; }
        public bool Visible { get { return loaded && !hidden; } }

        /// <summary>Host reading: whether some banner is on screen now.</summary>
        public static bool BannerShown
        {
            get
            {
                lock (liveLock)
                    foreach (BannerView b in live)
                        if (b.Visible) return true;
                return false;
            }
        }

        public void LoadAd(AdRequest request) { loaded = true; }

        public void Show() { hidden = false; }

        public void Hide() { hidden = true; }
    }
}
