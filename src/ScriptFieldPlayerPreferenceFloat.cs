using System;
using UnityEngine;

/// <summary>
/// Names a float preference held in a field of a script, e.g. Prefs and "pref_sound".
/// </summary>
[Serializable]
public class ScriptFieldPlayerPreferenceFloat
{
	public MonoBehaviour script;
	public string fieldName;

	public PlayerPreferenceFloat f
	{
		get
		{
			System.Reflection.FieldInfo info = script == null ? null : script.GetType().GetField(fieldName);
			return info == null ? null : info.GetValue(script) as PlayerPreferenceFloat;
		}
	}
}
