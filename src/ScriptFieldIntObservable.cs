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
			System.Reflection.FieldInfo info = script == null ? null : script.GetType().GetField(fieldName);
			return info == null ? null : info.GetValue(script) as IObservable<int>;
		}
	}
}
