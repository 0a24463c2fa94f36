using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Loads the translations of the language in Prefs from Resources/Lang, one "key=value" a line.
/// </summary>
public class TextManager : MonoBehaviour
{
    public static Dictionary<string, string> translate = new Dictionary<string, string>();

    void Awake()
    {
        translate.Clear();
        TextAsset txt = Resources.Load("Lang/" + Game.langName((Lang)Prefs.Instance.pref_lastLangUsed.val), typeof(TextAsset)) as TextAsset;
        foreach (string line in txt.text.Split('\n'))
        {
            int split = line.IndexOf('=');
            if (split > 0)
            {
                translate[line.Substring(0, split)] = line.Substring(split + 1).TrimEnd('\r');
            }
        }
    }
}
