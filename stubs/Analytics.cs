// Stand-in for Google Universal Analytics (Analytics, GoogleUniversalAnalytics): there is no
// network here, so each hit is logged.
using UnityEngine;

public class GoogleUniversalAnalytics
{
    public void sendAppScreenHit(string screenName)
    {
        Debug.Log("[analytics] screen hit: " + screenName);
    }

    public void sendEventHit(string category, string action, string label, int value)
    {
        Debug.Log("[analytics] event hit: " + category + " / " + action + " / " + label + " / " + value);
    }
}

public class Analytics : MonoBehaviour
{
    static Analytics _instance;
    public static GoogleUniversalAnalytics gua = new GoogleUniversalAnalytics();

    public static Analytics Instance
    {
        get
        {
            if (_instance == null) _instance = FindObjectOfType<Analytics>();
            return _instance;
        }
    }
}
