// Stand-in for the plugin's cross-promotion screen: its item type, the report address (this machine
// unless INTRO_API_URL says otherwise) and a coroutine that waits out a request.
using System;
using System.Collections;
using UnityEngine;

public class MagmaIntroScreen
{
    public static string apiUrl = Environment.GetEnvironmentVariable("INTRO_API_URL") ?? "http://127.0.0.1:8087/api/";

    public class preHome
    {
        public class preHomeItem
        {
            public string appid, name, pname, url, iconurl;
        }
    }

    public static string getPlatformString() { return "android"; }

    public static IEnumerator ignoreResponse(WWW www)
    {
        yield return www;
    }
}
