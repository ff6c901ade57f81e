// Stand-in for the Unity Ads SDK (UnityEngine.Advertisements), which can't be had here: test-ad
// mode, no server. Initialize with a game id that is set makes it ready, and it stays ready, as
// that SDK loads the next ad by itself; an empty id fails. A shown ad is closed by the player on
// the next frame. Each show and close writes one Debug.Log line naming the placement, the game id
// and the position.
using UnityEngine;

namespace UnityEngine.Advertisements
{
    public class ShowOptions { }

    public static class Advertisement
    {
        static string gameId;

        static Advertisement()
        {
            Host.Resetting += () => gameId = null;
        }

        public static bool isInitialized => gameId != null;

        public static void Initialize(string gameId)
        {
            if (string.IsNullOrEmpty(gameId))
                Debug.Log("Unity Ads failed to initialize: no game id");
            else
                Advertisement.gameId = gameId;
        }

        public static bool IsReady(string placementId = null) => isInitialized;

        public static void Show() => Show("default placement", null);

        public static void Show(string placementId, ShowOptions showOptions)
        {
            if (!isInitialized)
                return;
            Debug.Log("Unity Ads " + placementId + " " + gameId + " shown at full screen");
            Host.NextFrame(() => Debug.Log("Unity Ads " + placementId + " " + gameId + " closed at full screen"));
        }
    }
}
