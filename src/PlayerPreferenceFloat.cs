/*
 * Keeps a float in PlayerPrefs under key, reading defaultValue until one is stored. Each write
 * stores the value first, then calls onchange with it.
 */
using System;
using UnityEngine;

[Serializable]
public class PlayerPreferenceFloat
{
	public string key;
	public float defaultValue;
	public event Action<float> onchange;

	public PlayerPreferenceFloat(string key, float defaultValue)
	{
		this.key = key;
		this.defaultValue = defaultValue;
	}

	public float val
	{
		get { return PlayerPrefs.GetFloat(key, defaultValue); }
		set
		{
			PlayerPrefs.SetFloat(key, value);
			if (onchange != null) onchange(value);
		}
	}
}
