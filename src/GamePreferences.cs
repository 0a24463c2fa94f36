/*
 * Shared enums for difficulty and interface language, plus interfaces for stored preference arrays
 * of bools, ints and dates in one to three dimensions, each with an indexer and change
 * notification, and a generic observable value that readers poll with Get or watch through
 * observers.
 */
using System;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

public enum Difficulty
{
	Easy,
	Medium,
	Hard,
	Extrem
}

public enum Lang {
	Danish,
	German,
	English,
	Spanish,
	Finnish,
	French,
	Italian,
	Japanese,
	Korean,
	Dutch,
	Portuguese,
	Russian,
	Swedish,
	Turkish,
	Vietnamese,
	Chinese
}

public interface IPlayerPreferenceArray2DBool
{
	/// <summary>
	/// The event signature carries both indices followed by the element value.
	/// </summary>
	event Action<int, int, bool> onchange;
	void addOnChange(Action a);
	bool this[int index1, int index2] { get; set; } 
}

public interface IPlayerPreferenceArray2DInt
{
	event Action<int, int, int> onchange;
	void addOnChange(Action a);
	int this[int index1, int index2] { get; set; } 
}

public interface IPlayerPreferenceArray3DBool
{
	event Action<int, int, int, bool> onchange;
	void addOnChange(Action a);
	bool this[int index1, int index2, int index3] { get; set; } 
}

public interface IPlayerPreferenceArray3DInt
{
	event Action<int, int, int, int> onchange;
	void addOnChange(Action a);
	int this[int index1, int index2, int index3] { get; set; } 
}

public interface IPlayerPreferenceArrayBool
{
	event Action<int, bool> onchange;
	void addOnChange(Action a);
	bool this[int index] { get; set; } 
}

public interface IPlayerPreferenceArrayInt
{
	event Action<int, int> onchange;
	void addOnChange(Action a);
	int this[int index] { get; set; } 
}

public interface IPlayerPreferenceArrayDateTime
{
	event Action<int, DateTime> onchange;
	void addOnChange(Action a);
	DateTime this[int index] { get; set; } 
}

public interface IObservable<T>
{
	/// <summary>
	/// Observers registered with addObserver receive a value of T.
	/// </summary>
	T Get();
	void addObserver(Action<T> act);
	void removeObserver(Action<T> act);
}
