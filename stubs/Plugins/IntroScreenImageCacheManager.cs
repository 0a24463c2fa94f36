// Stand-in for the plugin's icon cache: a real file cache under persistentDataPath/imgcache, one
// file a URL, named after the URL's hash.
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public static class IntroScreenImageCacheManager
{
    static string Folder { get { return Path.Combine(Application.persistentDataPath, "imgcache"); } }

    public static string getFilename(string url)
    {
        return string.IsNullOrEmpty(url) ? string.Empty : Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(url))).ToLower() + ".png";
    }

    public static bool isUrlInCache(string url)
    {
        return getFilename(url) != string.Empty && File.Exists(Path.Combine(Folder, getFilename(url)));
    }

    public static byte[] ReadFully(Stream input)
    {
        using (MemoryStream ms = new MemoryStream())
        {
            input.CopyTo(ms);
            return ms.ToArray();
        }
    }

    public static void saveImageCache(string url, byte[] bytes)
    {
        Directory.CreateDirectory(Folder);
        File.WriteAllBytes(Path.Combine(Folder, getFilename(url)), bytes);
    }
}
