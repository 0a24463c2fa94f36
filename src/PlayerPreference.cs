/*
 * Wraps one int kept in PlayerPrefs under key. Reading returns the stored value, or defaultValue
 * when none is stored. Each write stores the value, then passes it to the handlers that
 * addObserver attached.
 */
using System;
using UnityEngine;

[Serializable]
public class PlayerPreference : IObservable<int>
{
	public string key;
	public int defaultValue;
	public event Action<int> onchange;

	public PlayerPreference(string key, int defaultValue)
	{
		this.key = key;
		this.defaultValue = defaultValue;
	}

	public int val
	{
		get { return PlayerPrefs.GetInt(key, defaultValue); }
		set
		{
			PlayerPrefs.SetInt(key, value);
			if (onchange != null) onchange(value);
		}
	}

	public int Get()
	{
		return val;
	}

	public void addObserver(Action<int> act)
	{
		onchange += act;
	}

	public void removeObserver(Action<int> act)
	{
		onchange -= act;
	}
}
