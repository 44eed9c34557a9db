// Stand-in for the Chartboost SDK, an ad service that is not rebuilt: only the members that the game
// calls. A ready interstitial shows at once.
using UnityEngine;

namespace ChartboostSDK
{
    public enum CBLocation { Default }

    public static class Chartboost
    {
        /// <summary>Whether the network has an ad to show; none by default, as with no ad network.</summary>
        public static bool hasAd;

        public static bool hasInterstitial(CBLocation location) => hasAd;

        public static void showInterstitial(CBLocation location)
        {
            if (hasAd) Engine.Report("ad Chartboost interstitial " + location);
        }
    }
}
