// Stand-in for Tapjoy, the ads and analytics service: logs what it is told; a placement's request
// succeeds with no content available.
using UnityEngine;

namespace TapjoyUnity
{
    public static class Tapjoy
    {
        public static void TrackEvent(string category, string name, string parameter1, string parameter2 = null)
        {
            Debug.Log(string.Format("Tapjoy event: {0} {1} {2} {3}", category, name, parameter1, parameter2));
        }

        public static void SetUserLevel(int userLevel)
        {
            Debug.Log("Tapjoy user level: " + userLevel);
        }

        public static void SetUserFriendCount(int friendCount)
        {
            Debug.Log("Tapjoy friend count: " + friendCount);
        }
    }

    public class TJPlacement
    {
        public static event System.Action<TJPlacement> OnRequestSuccess;
        readonly string placementName;

        TJPlacement(string placementName)
        {
            this.placementName = placementName;
        }

        public static TJPlacement CreatePlacement(string placementName)
        {
            return new TJPlacement(placementName);
        }

        public void RequestContent()
        {
            // The success callback fires at once, while the real SDK reports after a network
            // request.
            OnRequestSuccess?.Invoke(this);
        }

        /// <summary>
        /// This is fixed false here; the real SDK reports whether content has loaded.
        /// </summary>
        public bool IsContentAvailable() { return false; }

        public bool IsContentReady() { return false; }

        public void ShowContent()
        {
            Debug.Log("Tapjoy content: " + placementName);
        }

        public string GetName() { return placementName; }
    }
}
