// Stand-in for the Google Mobile Ads (AdMob) SDK, an ad service that is not rebuilt: only the members
// that the game calls. A loaded ad shows at once; a rewarded video then raises OnAdRewarded.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        /// <summary>Whether the network has an ad to load; none by default, as with no ad network.</summary>
        public static bool hasAd;
    }

    public class InterstitialAd
    {
        readonly string adUnitId;
        bool loaded;

        public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }

        public void LoadAd() { loaded = MobileAds.hasAd; }
        public bool IsLoaded() => loaded;

        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            Engine.Report("ad AdMob interstitial " + adUnitId);
        }
    }

    public class RewardBasedVideoAd
    {
        string adUnitId;
        bool loaded;

        public event EventHandler OnAdRewarded;

        public void LoadAd(string adUnitId)
        {
            this.adUnitId = adUnitId;
            loaded = MobileAds.hasAd;
        }

        public bool IsLoaded() => loaded;

        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            Engine.Report("ad AdMob rewarded video " + adUnitId);
            OnAdRewarded?.Invoke(this, EventArgs.Empty);
        }
    }
}
