using System;
using UnityEngine;

/// <summary>
/// Names an observable int held in a field of a script, e.g. Prefs and "pref_nbClovers".
/// </summary>
[Serializable]
public class ScriptFieldIntObservable
{
	public MonoBehaviour script;
	public string fieldName;

	public IObservable<int> f
	{
		get
		{
			if (script == null || script.GetType().GetField(fieldName) == null) return null;
			return script.GetType().GetField(fieldName).GetValue(script) as IObservable<int>;
		}
	}
}
