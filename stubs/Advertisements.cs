// Stand-in for Unity Ads (UnityEngine.Advertisements): an ad service, not rebuilt. It logs the ad
// it would show, and shows none before Initialize.
namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        static string gameId;

        public static void Initialize(string gameId, bool testMode)
        {
            Advertisement.gameId = gameId;
            Debug.Log("[unity ads] initialized for game " + gameId);
        }

        public static void Show()
        {
            Debug.Log(gameId == null ? "[unity ads] not initialized: no ad shown" : "[unity ads] video ad shown");
        }
    }
}
