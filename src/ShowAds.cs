/*
 * Loads a bottom banner ad when the object starts, offers hide and show for UI buttons, and
 * destroys the banner along with the object.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class ShowAds : MonoBehaviour
{

    private RewardBasedVideoAd rewardBasedVideoAd;
    private BannerView bannerView;


    // Use this for initialization
    void Start()
    {
        //get rewardbasedvideo if needed
        rewardBasedVideoAd = RewardBasedVideoAd.Instance;

        LoadBanner();
    }

    private void LoadBanner()
    {
        string bannerId = "YOUR_AD_UNIT_ID";
        this.bannerView = new BannerView(bannerId, AdSize.Banner, AdPosition.Bottom);
        // Request built with default settings and nothing added.
        AdRequest request = new AdRequest.Builder().Build();
        this.bannerView.LoadAd(request);
    }

    void OnDestroy()
    {
        bannerView.Destroy();
    }

    public void hideAds()
    {
        bannerView.Hide();
    }

    public void showAds()
    {
        bannerView.Show();
    }

}
