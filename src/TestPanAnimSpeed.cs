/*
 * At Awake, multiplies the delays and durations of every Pan animation on direct children by
 * animSpeed, skipping listed exceptions; animSpeed 2 doubles each timing, so playback slows.
 */
using System.Collections.Generic;
using UnityEngine;

public class TestPanAnimSpeed : MonoBehaviour {

	public bool changeSpeed;
	public float animSpeed = 1;

	public List<Pan> exceptions = new List<Pan>();

	void Awake()
	{
		if (!changeSpeed || animSpeed == 1)
			return;

		foreach(Transform child in transform)
		{
			if (child.GetComponent<Pan>() != null && !exceptions.Contains(child.GetComponent<Pan>()))
			{
				Pan target = child.GetComponent<Pan>();
				foreach(Pan.Anim animPan in target.anim)
				{
					animPan.delayIn *= animSpeed;
					animPan.delayOut *= animSpeed;
					animPan.timeIn *= animSpeed;
					animPan.timeOut *= animSpeed;
				}
			}
		}
	}
}
