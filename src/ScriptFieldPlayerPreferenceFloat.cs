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
			if (script == null || script.GetType().GetField(fieldName) == null) return null;
			return script.GetType().GetField(fieldName).GetValue(script) as PlayerPreferenceFloat;
		}
	}
}
