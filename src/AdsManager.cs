using UnityEngine;
using UnityEngine.Advertisements;
using GoogleMobileAds.Api;
using ChartboostSDK;

/// <summary>
/// Shows the interstitials and reward videos of Unity Ads, AdMob and Chartboost; a single instance
/// per scene is reached through the static field set in Awake.
/// </summary>
public class AdsManager : MonoBehaviour {

    public static AdsManager instance;

    [Header("Ad Units")]
    [Space(2)]
    public string unityRewardedPlacement = "rewardedVideo";
    public string admobInterstitialID;
    public string admobRewardedVideoID;

    // the AdMob rewarded video, loaded at Start
    public RewardBasedVideoAd rewardBasedVideo;
    private InterstitialAd interstitial;

    [Header("Rewards")]
    [Space(2)]
    // set when an AdMob video rewards; GameStateManager.Update grants the reward and clears them
    public bool gameplayNativeReward;
    public bool skipLevelReward;
    public bool doubleReward;
    // the reward of the video being shown: 1 coins, 2 skip level, 3 double reward
    private int rewardType;

    void Awake () {
        instance = this;
    }

    void Start()
    {
        RequestAdmobInterstitial();

        rewardBasedVideo = new RewardBasedVideoAd();
        rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
        rewardBasedVideo.LoadAd(admobRewardedVideoID);
    }

    #region INTERSTITIALS

    public void ShowUnityAd()
    {
        Advertisement.Show();
    }

    public void ShowAdmobInterstitial()
    {
        if (interstitial.IsLoaded())
        {
            interstitial.Show();
            // load the next one once this one is shown
            RequestAdmobInterstitial();
        }
    }

    public void ShowChartboostInterstitial()
    {
        Chartboost.showInterstitial(CBLocation.Default);
    }

    private void RequestAdmobInterstitial()
    {
        interstitial = new InterstitialAd(admobInterstitialID);
        interstitial.LoadAd();
    }
    #endregion

    #region REWARD_VIDEOS

    public void ShowUnityRewardedVideoForGameplayCoins()
    {
        ShowUnityRewardedVideo(GameStateManager.instance.GetRewardedForGameplayCoins);
    }

    public void ShowUnityRewardedVideoForSkipLevel()
    {
        ShowUnityRewardedVideo(GameStateManager.instance.SkipTheLevel);
    }

    public void ShowUnityRewardedVideoForDoubleReward()
    {
        ShowUnityRewardedVideo(GameStateManager.instance.DoubleTheReward);
    }

    // the reward is given only when the video was watched to the end
    private void ShowUnityRewardedVideo(System.Action reward)
    {
        ShowOptions options = new ShowOptions();
        options.resultCallback = result =>
        {
            if (result == ShowResult.Finished)
                reward();
        };
        Advertisement.Show(unityRewardedPlacement, options);
    }

    public void ShowAdmobRewardBasedVideo(int reward)
    {
        rewardType = reward;
        if (rewardBasedVideo.IsLoaded())
        {
            rewardBasedVideo.Show();
        }
    }

    // sets the flag of the reward asked for, then loads the next video
    private void HandleRewardBasedVideoRewarded(object sender, System.EventArgs args)
    {
        if (rewardType == 1)
            gameplayNativeReward = true;
        else if (rewardType == 2)
            skipLevelReward = true;
        else if (rewardType == 3)
            doubleReward = true;

        rewardBasedVideo.LoadAd(admobRewardedVideoID);
    }
    #endregion
}
