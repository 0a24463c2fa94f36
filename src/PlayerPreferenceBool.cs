/*
 * Keeps a bool in PlayerPrefs as 1 or 0 under key. Only a stored 1 reads as true, and each write
 * then calls onchange.
 */
using System;
using UnityEngine;

[Serializable]
public class PlayerPreferenceBool
{
	public string key;
	public bool defaultValue;
	public event Action<bool> onchange;

	public PlayerPreferenceBool(string key, bool defaultValue)
	{
		this.key = key;
		this.defaultValue = defaultValue;
	}

	public bool val
	{
		get { return PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) == 1; }
		set
		{
			PlayerPrefs.SetInt(key, value ? 1 : 0);
			if (onchange != null) onchange(value);
		}
	}
}
