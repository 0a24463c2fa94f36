/*
 * Gives other scripts the saved preferences through Instance, which Awake sets; Awake also builds
 * one card grid for each Lang value, so nothing may read them before this Awake has run.
 */
using System;
using UnityEngine;

/// <summary>
/// The game's saved preferences; pref_cardsData holds one grid of unlocked cards (level, card) per
/// language.
/// </summary>
public class Prefs : MonoBehaviour
{
	public static Prefs Instance;

	public PlayerPreference pref_lastLangUsed = new PlayerPreference("lastLangUsed", (int)Lang.English);
	public PlayerPreference pref_nbLaunch = new PlayerPreference("nbLaunch", 0);
	public PlayerPreference pref_nbClovers = new PlayerPreference("nbClovers", 0);
	public PlayerPreferenceBool pref_infiniteHints = new PlayerPreferenceBool("infiniteHints", false);
	public PlayerPreferenceFloat pref_sound = new PlayerPreferenceFloat("sound", 1);
	public IPlayerPreferenceArray2DBool[] pref_cardsData;

	void Awake()
	{
		Instance = this;
		pref_cardsData = new IPlayerPreferenceArray2DBool[Enum.GetValues(typeof(Lang)).Length];
		for (int i = 0; i < pref_cardsData.Length; i++)
		{
			// Each key joins the language's name, so Lang.English gives cardsDataEnglish, and its
			// cell (2, 0) is stored as cardsDataEnglish_2_0.
			pref_cardsData[i] = new PlayerPreferenceArray2DBool("cardsData" + (Lang)i);
		}
	}
}
