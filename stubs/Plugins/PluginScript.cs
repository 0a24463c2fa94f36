// Stand-in for the mobile plugin's scene object (ads, billing, tracking). No store and no ad network:
// every purchase answers unpaid on the next frame, as a store answers later; shown ads are only kept
// in a list, tracking only logs.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PluginScript : MonoBehaviour
{
    public static PluginScript Instance;
    public bool gameCenter = true, inAppAndroid = true, pub = true;
    public string packageName = AndroidPlugin.Core.PackageName;
    public List<PluginProps.InApp> listInApp = new List<PluginProps.InApp>();
    public List<string> listAds = new List<string>();
    public List<int> adsShown = new List<int>();
    public event Action<bool, PluginProps.InAppType, string> InAppTransaction;
    public event Action<string, string> InAppPrice;

    void Awake()
    {
        Instance = this;
    }

    public void BuyFeature(string id, string label)
    {
        StartCoroutine(AnswerUnpaid(id, label));
    }

    IEnumerator AnswerUnpaid(string id, string label)
    {
        yield return null;
        Debug.Log(label + ": not paid");
        if (InAppTransaction != null) InAppTransaction(true, PluginProps.InAppType.InAppFailed, id);
    }

    public void showPub(int id)
    {
        if (pub && !adsShown.Contains(id)) adsShown.Add(id);
    }

    public void hidePub(int id)
    {
        adsShown.Remove(id);
    }

    public void track(string eventName) { Debug.Log("track " + eventName); }

    public void showMagmaFacebook() { Debug.Log("facebook page"); }
}
