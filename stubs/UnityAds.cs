// Stand-in for the Unity Ads service (UnityEngine.Advertisements): no ads are served; videos are always ready,
// and a shown one ends at once, Finished unless a test's own call has set another result for the next one.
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
        public static ShowResult nextResult = ShowResult.Finished;

        public static bool IsReady(string placementId) { return true; }

        public static void Show(string placementId, ShowOptions options)
        {
            ShowResult result = nextResult;
            nextResult = ShowResult.Finished;
            Debug.Log("Ad video " + placementId + ": " + result);
            options.resultCallback?.Invoke(result);
        }
    }
}
