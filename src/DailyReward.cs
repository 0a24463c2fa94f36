/*
 * Decides at launch whether a daily reward is due and shows it. InitDailyReward compares now with
 * a stored reset time. Once that time has passed, it moves the stored rank up or down by the
 * length of the gap and sets the next reset. It then shows the reward for a rank above 0, or
 * otherwise falls back to the rating prompt. ShowDailyReward paints the rank slots, adds the
 * clovers for the current rank and tweens the highlight from the previous rank to the current one.
 * HideDailyReward closes the panel and then offers the rating prompt.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class DailyReward : MonoBehaviour {

    public ButtonChangeChilds[] ranks;
    public Text[] textsRank;
    public Text[] textsReward;
    public GameObject[] arrows;
    public PlayerPreferenceDateTime pref_timeToReset;
    public PlayerPreference pref_rank;
    /// <summary>
    /// The rank before this launch's change, used to pick the starting slot and arrow. It keeps its
    /// default of 0 when the launch count is 0.
    /// </summary>
    private int lastRank;
    /// <summary>
    /// Clovers for ranks 1 to 3, read at index rank-1. The slot loops index this array by position,
    /// so ranks may hold at most three slots.
    /// </summary>
    private int[] rewards = new int[3] { 5 , 10 , 15 };

    void Start () {
    
    }

    public void InitDailyReward () {
        DateTime now = DateTime.Now;
        if (now > pref_timeToReset.val) {
            // When the launch count is 0, the rank is not changed and lastRank is not set.
            if (Prefs.Instance.pref_nbLaunch.val > 0){
                // Example: with a reset at 00:00, a launch at 09:00 gives a gap of Days 0, so the
                // rank rises. A launch 30 hours after the reset gives Days 1, so the rank falls.
                lastRank = pref_rank.val;

                // A launch within a day of the reset time (the next day) moves the rank up, capped
                // at 3.
                if ((now-pref_timeToReset.val).Days == 0) {
                    if (pref_rank.val < 3) {
                        pref_rank.val++;
                    }
                } else if ((now-pref_timeToReset.val).Days > 0) {
                    // A gap of one missed day or more lowers the rank but not below 1; rank 0 is
                    // raised to 1 so a returning player still gets a reward.
                    if (pref_rank.val > 1) {
                        pref_rank.val--;
                    } else if (pref_rank.val == 0) {
                        pref_rank.val ++;
                    }
                }
            }

            // The next reset is at the coming midnight.
            pref_timeToReset.val = now.Date.AddDays(1);

            if (pref_rank.val > 0) {
                ShowDailyReward (pref_rank.val);
            } else {
                // With no reward to show, the rating popup is offered here in place of the reward
                // panel.
                if (Home.Instance.ask4rate.NeedToShow(true)) {
                    Home.Instance.ask4rate.ShowPopup();
                }
            }
        } else {
            if (Home.Instance.ask4rate.NeedToShow(true)) {
                Home.Instance.ask4rate.ShowPopup();
            }
        }
    }

    private void ShowDailyReward (int rank) {
        for (int i = 0; i < ranks.Length; i++) {
            // Each label is the translated "rank" string with its %1s replaced by the 1-based slot
            // number.
            textsRank[i].text = TextManager.translate["rank"].Replace("%1s",(i+1).ToString()).ToUpper();
            textsReward[i].text = "+" + rewards[i];
            // The previous rank's slot starts in normal colors at full scale, and the others start
            // disabled at 0.8, ready for StartAnims to tween. When lastRank is 0, every slot
            // starts disabled.
            if ((i+1) == lastRank) {
                ranks[i].switchColors(ButtonChangeChilds.buttonState.normal);
                textsRank[i].rectTransform.localScale = Vector3.one;
            } else {
                ranks[i].switchColors(ButtonChangeChilds.buttonState.disabled);
                textsRank[i].rectTransform.localScale = new Vector3 (0.8f,0.8f,0.8f);
            }
        }

        // rank is 1 to 3 here, so the player gains 5, 10 or 15 clovers.
        Prefs.Instance.pref_nbClovers.val += rewards[rank-1];
        Home.Instance.go_dailyreward.SetActive(true);
        StartAnims (lastRank, rank);
    }

    private void StartAnims (int lastID, int currentID) {
        // An unchanged rank counts as having no previous rank. Example: a rank of 3 that stays 3
        // sets lastID to 0, so no arrow shows and only the current slot tweens in.
        if (lastID == currentID) {
            lastID = 0;
        }

        // Arrows follow the previous rank: 1 shows arrows[0], 3 shows arrows[3], and 2 shows
        // arrows[1] when the rank falls to 1 or arrows[2] when it rises to 3. arrows needs four
        // entries.
        switch (lastID) {
            case 1 :
                arrows[0].SetActive(true);
                arrows[1].SetActive(false);
                arrows[2].SetActive(false);
                arrows[3].SetActive(false);

                break;
            case 2 :
                if (lastID > currentID) {
                    arrows[0].SetActive(false);
                    arrows[1].SetActive(true);
                    arrows[2].SetActive(false);
                    arrows[3].SetActive(false);
                } else {
                    arrows[0].SetActive(false);
                    arrows[1].SetActive(false);
                    arrows[2].SetActive(true);
                    arrows[3].SetActive(false);
                }

                break;
            case 3 :
                arrows[0].SetActive(false);
                arrows[1].SetActive(false);
                arrows[2].SetActive(false);
                arrows[3].SetActive(true);

                break;
            default :
                
                arrows[0].SetActive(false);
                arrows[1].SetActive(false);
                arrows[2].SetActive(false);
                arrows[3].SetActive(false);

                break;
        }

        // The previous slot fades from normal to disabled colors and shrinks from 1 to 0.8.
        if (lastID != 0) {
            foreach (ElementsChildColors elem in ranks[lastID-1].elements) {
                if (elem.Affected) {
                    UITweenColor tw = null;
                    UITweenScale tw_scale = null;
                    
                    // Objects whose name contains "Arrow" are skipped. When both GElement and
                    // OElement qualify, the OElement tween is used because it is assigned last.
                    if ((elem.GElement != null) && (elem.GElement.GetComponent<UITweenColor>() != null) && !elem.GElement.name.Contains("Arrow")) {
                        tw = elem.GElement.GetComponent<UITweenColor>();
                    }
                    if ((elem.OElement != null) && (elem.OElement.GetComponent<UITweenColor>() != null) && !elem.OElement.name.Contains("Arrow")) {
                        tw = elem.OElement.GetComponent<UITweenColor>();
                    }
                    
                    if (tw != null) {
                        tw.from = elem.NormalColor;
                        tw.to = elem.DisabledColor;
                        tw.Play();
                        // The scale tween is looked up on the same object as the color tween.
                        if (tw.GetComponent<UITweenScale>() != null) {
                            tw_scale = tw.GetComponent<UITweenScale>();
                        }
                        if (tw_scale != null) {
                            tw_scale.from = Vector3.one;
                            tw_scale.to = new Vector3 (0.8f,0.8f,0.8f);
                            tw_scale.Play();
                        }
                    }
                }
            }
        }
        
        
        // The current slot runs the reverse tweens. currentID comes from a rank above 0, so index
        // currentID-1 is valid.
        foreach (ElementsChildColors elem in ranks[currentID-1].elements) {
            if (elem.Affected) {
                UITweenColor tw = null;
                UITweenScale tw_scale = null;
                
                if ((elem.GElement != null) && (elem.GElement.GetComponent<UITweenColor>() != null) && !elem.GElement.name.Contains("Arrow")) {
                    tw = elem.GElement.GetComponent<UITweenColor>();
                }
                if ((elem.OElement != null) && (elem.OElement.GetComponent<UITweenColor>() != null) && !elem.OElement.name.Contains("Arrow")) {
                    tw = elem.OElement.GetComponent<UITweenColor>();
                }
                
                if (tw != null) {
                    tw.from = elem.DisabledColor;
                    tw.to = elem.NormalColor;
                    tw.Play();
                    if (tw.GetComponent<UITweenScale>() != null) {
                        tw_scale = tw.GetComponent<UITweenScale>();
                    }
                    if (tw_scale != null) {
                        tw_scale.from = new Vector3 (0.8f,0.8f,0.8f);
                        tw_scale.to = Vector3.one;
                        tw_scale.Play();
                    }
                }
            }
        }
    }

    /// <summary>
    /// This is the same rating check InitDailyReward makes when no reward is shown.
    /// </summary>
    public void HideDailyReward () {
        Home.Instance.go_dailyreward.SetActive(false);
        if (Home.Instance.ask4rate.NeedToShow(true)) {
            Home.Instance.ask4rate.ShowPopup();
        }
    }
}
