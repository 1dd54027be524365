// Stand-in for Unity Ads, the ad service: a video is always ready and plays to its end.
namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static bool IsReady(string zoneId = null)
        {
            return true;
        }

        public static void Show(string zoneId, ShowOptions options)
        {
            Debug.Log("video ad: " + zoneId);
            options.resultCallback(ShowResult.Finished);
        }
    }

    public class ShowOptions
    {
        public System.Action<ShowResult> resultCallback;
    }

    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }
}
