// Stand-in for the Google Mobile Ads plug-in (what src/GoogleMobileAds does not hold): no ad is
// fetched or shown; the banner prints one line for each load, show, hide and destroy.
using System;

namespace GoogleMobileAds.Api
{
    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize(320, 50);
        private readonly int m_width, m_height;

        private AdSize(int width, int height)
        {
            m_width = width;
            m_height = height;
        }

        public override string ToString()
        {
            return m_width + "x" + m_height;
        }
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public class BannerView
    {
        private readonly string m_adUnitId;
        private readonly AdSize m_size;
        private readonly AdPosition m_position;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            m_adUnitId = adUnitId;
            m_size = adSize;
            m_position = position;
        }

        /// <summary>
        /// No ad is requested and no load or failure event is raised in this stub, unlike the
        /// Google Mobile Ads plug-in, which fetches an ad; here LoadAd only prints a line.
        /// </summary>
        public void LoadAd(AdRequest request)
        {
            Console.WriteLine("Banner " + m_adUnitId + " " + m_size + " loaded at " + m_position);
        }

        public void Show()
        {
            Console.WriteLine("Banner shown");
        }

        public void Hide()
        {
            Console.WriteLine("Banner hidden");
        }

        public void Destroy()
        {
            Console.WriteLine("Banner destroyed");
        }
    }

    public class RewardBasedVideoAd
    {
        public static RewardBasedVideoAd Instance { get; } = new RewardBasedVideoAd();
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
    }

    public class CustomNativeEventArgs : EventArgs
    {
    }
}
