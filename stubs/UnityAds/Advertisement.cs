// Stand-in for the Unity Ads SDK, an ad service that is not rebuilt: only the members that the game
// calls. A ready ad shows at once and always plays to the end.
using System;

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        /// <summary>Whether the network has an ad to show; none by default, as with no ad network.</summary>
        public static bool hasAd;

        public static bool IsReady() => hasAd;

        public static void Show() => Show("video", null);

        public static void Show(string placementId, ShowOptions options)
        {
            if (!hasAd) return;
            Engine.Report("ad Unity Ads " + placementId);
            options?.resultCallback?.Invoke(ShowResult.Finished);
        }
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    // only the result that the game checks for
    public enum ShowResult { Finished }
}
