/*
 * Switches two groups of objects and an AdvancedButton to match the infinite-hints preference. It
 * applies the value in Start and again on each onchange event, and OnDestroy unsubscribes.
 */
using UnityEngine;

public class InfiniteHints : MonoBehaviour
{
	public GameObject[] infinite;
	public GameObject[] notInfinite;
	public AdvancedButton adv;
	private void Start()
	{
		Prefs.Instance.pref_infiniteHints.onchange += CheckInfiniteHints;
		CheckInfiniteHints(Prefs.Instance.pref_infiniteHints.val);
	}
	private void OnDestroy()
	{
		// Unsubscribes only while a Prefs instance still exists.
		if (Prefs.Instance != null) {
			Prefs.Instance.pref_infiniteHints.onchange -= CheckInfiniteHints;
		}
	}
	void CheckInfiniteHints(bool value)
	{
		if(value)
		{
			for(int i = 0; i < infinite.Length; ++i)
			{
				infinite[i].SetActive(true);
			}
			for(int i = 0; i <notInfinite.Length; ++i)
			{
				notInfinite[i].SetActive(false);
			}
			adv.enabled = false;
		}
		else
		{
			for (int i = 0; i < infinite.Length; ++i)
			{
				infinite[i].SetActive(false);
			}
			for (int i = 0; i < notInfinite.Length; ++i)
			{
				notInfinite[i].SetActive(true);
			}
			adv.enabled = true;
		}
	}
}
