/*
 * Shows one word split into fixed-size syllable Text elements and plays a scale bump on the whole
 * word or on one syllable. The bump colors text by found state, then fades it back to the base
 * color. ChangeWord fills the syllables from Game.Instance settings. goBumpWord and goBumpSyll
 * stop any bump held in Cour, reset scales and colors, then start AnimBump. The test, bump and
 * bumpOneSyll flags let the inspector trigger the same actions through Update.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

public class WordFound : MonoBehaviour {

	public string word;
	public List<Text> syllables = new List<Text>();

	public float delayAnimBump = 0, timeAnimBump = 1;
	public Vector3 targetAnimBump = new Vector3(1.1f, 1.1f, 1f);
	[SerializeField]
	public AnimationCurve curve = AnimationCurve.Linear(0, 0, 1, 1);
	public bool test, loop, bump, bumpOneSyll;
	/// <summary>
	/// The running bump coroutine, or null; the bump methods stop it before starting another.
	/// </summary>
	IEnumerator Cour = null;
	public bool isFound, isDuplicate;

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		if (test)
		{
			ChangeWord();
			test = false;
		}

		if (bump)
		{
			StartCoroutine(Cour = AnimBump(GetComponent<RectTransform>()));
			bump = false;
		}

		if (bumpOneSyll)
		{
			StartCoroutine(Cour = AnimBump(syllables[0].GetComponent<RectTransform>()));
			bumpOneSyll = false;
		}
	}

	public void goBumpWord()
	{
		// A bump stopped midway would leave scales and colors partway, so each syllable is reset
		// with fromStopCor true, keeping isFound and isDuplicate for the new bump's coloring.
		if (Cour != null)
		{
			StopCoroutine(Cour);
			foreach (Text syl in syllables)
			{
				syl.GetComponent<RectTransform>().localScale = Vector3.one;
				OnFinish(syl, true);
			}
		}
		transform.localScale = Vector3.one;
		StartCoroutine(Cour = AnimBump(GetComponent<RectTransform>()));
	}
	
	public void goBumpSyll(string syllToBump)
	{
		foreach (Text syl in syllables)
		{
			// Comparison ignores case because ChangeWord stores syllables upper-cased; only the
			// first match bumps.
			if (syl.text.ToLower() == syllToBump.ToLower())
			{
				if (Cour != null)
				{
					StopCoroutine(Cour);
					foreach (Text syl2 in syllables)
					{
						syl2.GetComponent<RectTransform>().localScale = Vector3.one;
						OnFinish(syl2, true);
					}
					transform.localScale = Vector3.one;
				}
				syl.GetComponent<RectTransform>().localScale = Vector3.one;
				StartCoroutine(Cour = AnimBump(syl.GetComponent<RectTransform>()));
				break;
			}
		}
	}

	public void ChangeWord()
	{
		if (string.IsNullOrEmpty(word))
			return;
		// A word containing an underscore is shown whole in the first two slots in the base color,
		// and the rest are hidden.
		if (word.Contains("_"))
		{
			for (int i = 0; i < syllables.Count; i++)
			{
				if (i <= 1)
				{
					syllables[i].gameObject.SetActive(true);
					syllables[i].text = word;
					syllables[i].color = Game.Instance.textColorBase;
				}
				else
				{
					syllables[i].gameObject.SetActive(false);
				}
					
			}
			return;
		}
		for (int i = 0; i < syllables.Count; i++)
		{
			if (i < Game.Instance.numSyllables)
			{
				// Syllable i is the syllSize characters at i*syllSize: "abcdef" with syllSize 2
				// and three syllables gives AB, CD, EF. The word must be at least
				// numSyllables*syllSize long.
				string syl = word.Substring(Game.Instance.syllSize * i , Game.Instance.syllSize );
				syllables[i].gameObject.SetActive(true);
				syllables[i].text = syl.ToUpper();
			}
			else
			{
				syllables[i].gameObject.SetActive(false);
			}
		}

		// Alignments push outer syllables toward the middle so the pieces read as one word; other
		// counts keep their current alignment.
		switch (Game.Instance.numSyllables)
		{
			case 2:
				syllables[0].alignment = TextAnchor.UpperRight;
				syllables[1].alignment = TextAnchor.UpperLeft;
				break;
			case 3:
				syllables[0].alignment = TextAnchor.UpperRight;
				syllables[1].alignment = TextAnchor.UpperCenter;
				syllables[2].alignment = TextAnchor.UpperLeft;
				break;
			case 4:
				syllables[0].alignment = TextAnchor.UpperRight;
				syllables[1].alignment = TextAnchor.UpperCenter;
				syllables[2].alignment = TextAnchor.UpperCenter;
				syllables[3].alignment = TextAnchor.UpperLeft;
				break;
		}
	}

	IEnumerator AnimBump(RectTransform target)
	{
		// A Text target is a single-syllable bump and takes colorAlreadyFound; otherwise the whole
		// word is colored found first, then duplicate, else base.
		if (target.GetComponent<Text>())
		{
			target.GetComponent<Text>().color = Game.Instance.colorAlreadyFound;
		}
		else
		{
			foreach (Text syl in syllables)
			{
				syl.color = isFound ? Game.Instance.colorFound : ( isDuplicate ? Game.Instance.colorAlreadyFound : Game.Instance.textColorBase );
			}
		}
		yield return new WaitForSeconds(delayAnimBump);

		float lerp = 0;
		while (lerp < 1)
		{
			// With loop a pass lasts twice timeAnimBump, and the scale follows the curve from one
			// toward targetAnimBump.
			lerp += (1f / (loop ? timeAnimBump * 2 : timeAnimBump)) * Time.deltaTime;
			lerp = Mathf.Clamp01(lerp);

			target.localScale = Vector3.one + (targetAnimBump - Vector3.one) * curve.Evaluate(lerp);
			
			yield return 0;
		}
		if (loop)
		{
			Cour = null;
			// Looping starts a fresh coroutine on the same target after each pass, so the colors
			// are reapplied and the fade never runs.
			StartCoroutine(Cour = AnimBump(target));
		}
		else
		{
			if (target.GetComponent<Text>())
			{
				Text text = target.GetComponent<Text>();
				float timeFade = 0.5f;
				float curTime = 0;
				while (curTime < timeFade)
				{
					curTime += Time.deltaTime;

					// Lerping from the current color by deltaTime/0.25 each frame eases toward the
					// base color; after 0.5 seconds OnFinish sets it exactly.
					text.color = Color.Lerp(text.color, Game.Instance.textColorBase, Time.deltaTime / (timeFade / 2f));
					yield return 0;
				}
				OnFinish(text);
			}
			else
			{
				float timeFade = 0.5f;
				float curTime = 0;
				while (curTime < timeFade)
				{
					
					foreach (Text syl in syllables)
					{
						syl.color = Color.Lerp(syl.color, Game.Instance.textColorBase, Time.deltaTime / (timeFade / 2f));
					}
					curTime += Time.deltaTime;
					yield return 0;
				}

				foreach (Text syl in syllables)
				{
					OnFinish(syl);
				}
			}
			Cour = null;
		}
	}

	/// <summary>
	/// Found and duplicate flags are cleared only when the bump ended on its own.
	/// </summary>
	void OnFinish(Text target, bool fromStopCor = false)
	{
		target.color = Game.Instance.textColorBase;
		if (!fromStopCor)
		{
			isFound = false;
			isDuplicate = false;
		}
	}
}
