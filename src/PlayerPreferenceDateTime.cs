using System;
using UnityEngine;

/// <summary>
/// Stored as the date's binary form, so the kind (local or UTC) survives.
/// </summary>
[Serializable]
public class PlayerPreferenceDateTime
{
	public string key;
	public DateTime defaultValue;
	public event Action<DateTime> onchange;

	public PlayerPreferenceDateTime(string key, DateTime defaultValue)
	{
		this.key = key;
		this.defaultValue = defaultValue;
	}

	public DateTime val
	{
		get
		{
			string stored = PlayerPrefs.GetString(key, null);
			return stored == null ? defaultValue : DateTime.FromBinary(long.Parse(stored));
		}
		set
		{
			PlayerPrefs.SetString(key, value.ToBinary().ToString());
			if (onchange != null) onchange(value);
		}
	}
}
