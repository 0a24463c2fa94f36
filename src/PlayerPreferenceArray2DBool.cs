using System;
using UnityEngine;

/// <summary>
/// One PlayerPrefs entry a cell, named key_index1_index2; a cell never written is false.
/// </summary>
[Serializable]
public class PlayerPreferenceArray2DBool : IPlayerPreferenceArray2DBool
{
	public string key;
	public event Action<int, int, bool> onchange;

	public PlayerPreferenceArray2DBool(string key)
	{
		this.key = key;
	}

	public void addOnChange(Action a)
	{
		onchange += (index1, index2, value) => a();
	}

	public bool this[int index1, int index2]
	{
		get { return PlayerPrefs.GetInt(key + "_" + index1 + "_" + index2, 0) == 1; }
		set
		{
			PlayerPrefs.SetInt(key + "_" + index1 + "_" + index2, value ? 1 : 0);
			if (onchange != null) onchange(index1, index2, value);
		}
	}
}
