// Stand-in for the Unity Ads service: it serves no ad until the host or a test says one is ready
// and how its viewer ends it.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        // Stand-in only: how the next viewer ends the ad; null while no ad is ready.
        public static ShowResult? result;

        public static bool IsReady(string placementId)
        {
            return result != null;
        }

        public static void Show(string placementId, ShowOptions options)
        {
            options.resultCallback(result.Value);
        }
    }
}
