// Stand-in for the mobile plugin's native bridge (store flag, package name, device id, product
// details). The store is not reachable here.
using System;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

namespace AndroidPlugin
{
    public static class Core
    {
        /// <summary>
        /// Set by the host; the game runs as on the Google store unless it says otherwise.
        /// </summary>
        public static bool onAmazonStore;
        public static string PackageName = Environment.GetEnvironmentVariable("APP_PACKAGE_NAME") ?? "com.example.wordgame";

        public static bool IsAmazon() { return onAmazonStore; }

        public static string getUniqueID()
        {
            return Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(Environment.MachineName))).Substring(0, 16).ToLower();
        }
    }

    public static class Inapp
    {
        public static void loadProductDetails() { Debug.Log("store not reachable: no product details"); }
    }
}
