// Stand-in for the mobile plugin's analytics: events are only logged.
using UnityEngine;

public static class CommonAnalytics
{
    public static void TrackTryBuy(string item) { Debug.Log("try buy " + item); }
    public static void TrackBuyFail(string item) { Debug.Log("buy failed " + item); }
    public static void TrackBuyOk(string item) { Debug.Log("buy ok " + item); }
}
