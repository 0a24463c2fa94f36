// Stand-in for the Unity engine: clock, input device, application, resources, preferences, assets and
// attributes. The host (example or tests) sets the device state; nothing here draws or plays sound.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float time, deltaTime;
    }

    public struct Touch
    {
        public Vector2 position;
    }

    public static class Input
    {
        public static Touch[] touches = new Touch[0];
        public static bool[] mouseButtonsHeld = new bool[3];
        public static int touchCount { get { return touches.Length; } }
        public static bool GetMouseButton(int button) { return mouseButtonsHeld[button]; }
    }

    /// <summary>
    /// Screen and world share one space here.
    /// </summary>
    public class Camera
    {
        public static Camera main = new Camera();
        public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
    }

    public enum SystemLanguage { English, French }

    public static class Application
    {
        public static bool isPlaying = true;
        public static string persistentDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "WordGame");
        public static SystemLanguage systemLanguage = SystemLanguage.English;
        public static string openedURL;

        /// <summary>
        /// There is no browser: the URL is printed and kept.
        /// </summary>
        public static void OpenURL(string url)
        {
            openedURL = url;
            Console.WriteLine("OpenURL " + url);
        }
    }

    public static class Debug
    {
        /// <summary>
        /// Messages go to the console, where Unity writes them to its own log.
        /// </summary>
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public static class Resources
    {
        /// <summary>
        /// Reads Resources/&lt;path&gt;.txt beside the program; null when there is none.
        /// </summary>
        public static Object Load(string path, Type type)
        {
            // The type argument is ignored, and any file found comes back as a TextAsset, whereas
            // Unity loads an asset of the requested type from the project's Resources folders.
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
            return File.Exists(file) ? new TextAsset { name = path, text = File.ReadAllText(file) } : null;
        }
    }

    /// <summary>
    /// Kept in one file under persistentDataPath, written on each change.
    /// </summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static string file;

        static Dictionary<string, string> Values
        {
            get
            {
                string path = Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
                if (path != file)
                {
                    file = path;
                    values = File.Exists(path) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path)) : new Dictionary<string, string>();
                }
                return values;
            }
        }

        static string Get(string key) { string v; return Values.TryGetValue(key, out v) ? v : null; }

        static void Set(string key, string value)
        {
            Values[key] = value;
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(file, JsonSerializer.Serialize(values));
        }

        public static int GetInt(string key, int defaultValue) { string v = Get(key); return v == null ? defaultValue : int.Parse(v); }
        public static void SetInt(string key, int value) { Set(key, value.ToString()); }
        public static float GetFloat(string key, float defaultValue) { string v = Get(key); return v == null ? defaultValue : float.Parse(v, System.Globalization.CultureInfo.InvariantCulture); }
        public static void SetFloat(string key, float value) { Set(key, value.ToString(System.Globalization.CultureInfo.InvariantCulture)); }
        public static string GetString(string key, string defaultValue) { return Get(key) ?? defaultValue; }
        public static void SetString(string key, string value) { Set(key, value); }
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Sprite : Object
    {
        public Texture2D texture;
    }

    public class Texture : Object
    {
    }

    public enum TextureFormat { ARGB32 }

    /// <summary>
    /// Keeps the bytes it is given; images are not decoded, so every pixel stays white.
    /// </summary>
    public class Texture2D : Texture
    {
        byte[] data = new byte[0];
        public int width, height;

        public Texture2D(int width, int height, TextureFormat format = TextureFormat.ARGB32, bool mipmap = false)
        {
            this.width = width;
            this.height = height;
        }

        public Color GetPixel(int x, int y) { return Color.white; }
        /// <summary>
        /// LoadImage always returns true and leaves width and height as they were, and EncodeToPNG
        /// returns those same bytes. Unity decodes the image, resizes the texture to it, returns
        /// false on bad data, and encodes the pixels as PNG.
        /// </summary>
        public bool LoadImage(byte[] bytes) { data = bytes; return true; }
        public byte[] EncodeToPNG() { return data; }
    }

    public class AudioClip : Object
    {
    }

    /// <summary>
    /// There is no sound device: the last clip played is kept.
    /// </summary>
    public class AudioSource
    {
        public static AudioClip lastClipPlayed;
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { lastClipPlayed = clip; }
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1;
    }

    public class Collider2D : Behaviour
    {
    }

    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }

    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public class ExecuteInEditMode : Attribute { }
}
