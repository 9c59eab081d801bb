// Stand-in for the Unity Ads service: a rewarded video ends Finished at once; a banner shows and hides.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        public static void Show(string placementId, ShowOptions options) => options?.resultCallback?.Invoke(ShowResult.Finished);

        public static class Banner
        {
            public static bool isShowing { get; private set; }
            public static void Show(string placementId) => isShowing = true;
            public static void Hide() => isShowing = false;
        }
    }
}
