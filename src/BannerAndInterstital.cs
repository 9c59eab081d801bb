using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// The banner shown while paused, and the rewarded video that pays coins.
/// </summary>
public class BannerAndInterstital : MonoBehaviour
{
    public static BannerAndInterstital Instance;
    public string bannerPlacement = "banner";
    public string rewardedVideoPlacement = "rewardedVideo";
    public int coinsForVideo = 20;

    void Awake()
    {
        Instance = this;
    }

    public void ShowBanner()
    {
        Advertisement.Banner.Show(bannerPlacement);
    }

    public void HideBanner()
    {
        Advertisement.Banner.Hide();
    }

    public void WatcUnityAdsVideoForCoins()
    {
        var options = new ShowOptions { resultCallback = HandleShowResult };
        Advertisement.Show(rewardedVideoPlacement, options);
    }

    // Coins are paid only for a video watched to its end.
    private void HandleShowResult(ShowResult result)
    {
        if (result == ShowResult.Finished)
        {
            GeneralSettings.AddCoins(coinsForVideo);
        }
    }
}
