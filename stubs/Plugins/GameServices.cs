// Stand-in for the mobile plugin's Google Play sign-in: signing in and out here always succeeds.
using System;
using UnityEngine;

public static class CollectionEventManager
{
    public static Action eventGameServices_onSignInSucceeded, eventGameServices_onSignInFailed, eventGameServices_onSignInCanceled;
}

public static class GameServices
{
    internal static bool signedIn;
    public static bool isSignedIn() { return signedIn; }
}

public class PluginUtils
{
    public static PluginUtils shared = new PluginUtils();

    public void PlayServicesLogin()
    {
        GameServices.signedIn = true;
        if (CollectionEventManager.eventGameServices_onSignInSucceeded != null) CollectionEventManager.eventGameServices_onSignInSucceeded();
    }

    public void PlayServicesLogout()
    {
        GameServices.signedIn = false;
        if (CollectionEventManager.eventGameServices_onSignInCanceled != null) CollectionEventManager.eventGameServices_onSignInCanceled();
    }

    public void LoadLeaderboards() { Debug.Log("leaderboards"); }
}
