/*
 * Configures one level button in the level selector from its LevelState and the player's unlocked
 * cards. setColor copies state colours into the ButtonChangeChilds element table and swaps the
 * level icon, then calls SetCards and labels the button; forceUpdate makes ButtonChangeChilds
 * apply the new colours on its next Update. SetCards packs the level's unlocked cards into the
 * first card slots. Click hands the chosen level and difficulty to Game and enters play, unless
 * the level is locked.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using UnityEngine.UI;

public class ButtonLevel : MonoBehaviour
{
    public LevelState levelState;
    public int numLevel;
    public Text[] level;
    public Text wordFound;
    public bool levelExist;

    [Header("Level")]
    public Difficulty gameDifficulty = Difficulty.Medium;

    [Header("Cards")]
    public ButtonChangeChilds[] cards;
    public int maxCardPerLevel = 8;
    public Sprite[] cardsIcn;
    public ColorState[] cardsColor;
    public ColorState[] cardsIcnColor;
    List<int> cardsUnlocked = new List<int>();
    List<Image> cardsImg = new List<Image>();

    [Header("State")]
    public ColorState[] btnColorsByState;
    public Sprite[] levelIcnByState;
    Image levelIcn;
    public ColorState[] textLevelColorsByState;
    public ColorState[] textColorsByState;

    public ButtonChangeChilds btnColors;

    AdvancedButton advBtn_;
    /// <summary>
    /// Looks up the AdvancedButton on this object on first use and caches it.
    /// </summary>
    public AdvancedButton advBtn
    {
        get
        {
            if (advBtn_ == null)
            {
                advBtn_ = GetComponent<AdvancedButton>();
            }

            return advBtn_;
        }
    }

    public void setColor()
    {
        // Every table here is indexed by (int)levelState, so each needs an entry for every
        // LevelState value; elements 0, 2, 3 and 4 are recoloured, and element 1 only supplies the
        // icon image.
        btnColors.elements[0].NormalColor = btnColorsByState[(int)levelState].NormalColor;
        btnColors.elements[0].HighlightedColor = btnColorsByState[(int)levelState].HighlightedColor;
        btnColors.elements[0].PressedColor = btnColorsByState[(int)levelState].PressedColor;
        btnColors.elements[0].DisabledColor = btnColorsByState[(int)levelState].DisabledColor;

        if (levelIcn == null)
        {
            levelIcn = btnColors.elements[1].GElement.GetComponent<Image>();
        }

        levelIcn.sprite = levelIcnByState[(int)levelState];

        btnColors.elements[2].NormalColor = textLevelColorsByState[(int)levelState].NormalColor;
        btnColors.elements[2].HighlightedColor = textLevelColorsByState[(int)levelState].HighlightedColor;
        btnColors.elements[2].PressedColor = textLevelColorsByState[(int)levelState].PressedColor;
        btnColors.elements[2].DisabledColor = textLevelColorsByState[(int)levelState].DisabledColor;

        btnColors.elements[3].NormalColor = textLevelColorsByState[(int)levelState].NormalColor;
        btnColors.elements[3].HighlightedColor = textLevelColorsByState[(int)levelState].HighlightedColor;
        btnColors.elements[3].PressedColor = textLevelColorsByState[(int)levelState].PressedColor;
        btnColors.elements[3].DisabledColor = textLevelColorsByState[(int)levelState].DisabledColor;

        btnColors.elements[4].NormalColor = textColorsByState[(int)levelState].NormalColor;
        btnColors.elements[4].HighlightedColor = textColorsByState[(int)levelState].HighlightedColor;
        btnColors.elements[4].PressedColor = textColorsByState[(int)levelState].PressedColor;
        btnColors.elements[4].DisabledColor = textColorsByState[(int)levelState].DisabledColor;

        btnColors.forceUpdate = true;

        SetCards();

        // D3 pads the number to three digits, e.g. level 7 becomes Level007.
        name = "Level" + numLevel.ToString("D3");

        // The placeholder and spaces are stripped from the translated text, e.g. a template of
        // Level %1s gives LEVEL; the number itself goes in level[1].
        level[0].text = TextManager.translate["res_level"].Replace("%1s", string.Empty).Replace(" ", string.Empty).ToUpper();
        level[1].text = numLevel.ToString();

        advBtn.clipSound = LevelSelector.Instance.levelStateSFX[(int)levelState];
    }
   
    public void SetCards()
    {
        cardsUnlocked.Clear();

        for (int i = 0; i < cards.Length; i++)
        {
            // cardsImg is filled on the first call only, which keeps it aligned with cards on
            // later calls.
            if (cardsImg.Count < cards.Length)
            {                
                cardsImg.Add(cards[i].elements[2].GElement.GetComponent<Image>());
            }

            // Unlock flags are stored per language and indexed [numLevel-1, card], so numLevel
            // starts at 1.
            if (Prefs.Instance.pref_cardsData[(int)Game.Instance.gameLang][numLevel-1,i])
            {
                cardsUnlocked.Add(i);
            }
        }

        for (int i = 0; i < cards.Length; i++)
        {
            if (i < maxCardPerLevel)
            {
                // Unlocked cards are packed to the front: with cards 1 and 4 unlocked, slot 0
                // shows card 1's colours and icon, slot 1 shows card 4's, and the later slots
                // below maxCardPerLevel show as disabled; slots past it are hidden.
                if (i < cardsUnlocked.Count)
                {
                    cards[i].elements[1].NormalColor = cardsColor[cardsUnlocked[i]].NormalColor;
                    cards[i].elements[1].HighlightedColor = cardsColor[cardsUnlocked[i]].HighlightedColor;
                    cards[i].elements[1].PressedColor = cardsColor[cardsUnlocked[i]].PressedColor;
                    cards[i].elements[1].DisabledColor = cardsColor[cardsUnlocked[i]].DisabledColor;

                    cards[i].elements[2].NormalColor = cardsIcnColor[cardsUnlocked[i]].NormalColor;
                    cards[i].elements[2].HighlightedColor = cardsIcnColor[cardsUnlocked[i]].HighlightedColor;
                    cards[i].elements[2].PressedColor = cardsIcnColor[cardsUnlocked[i]].PressedColor;
                    cards[i].elements[2].DisabledColor = cardsIcnColor[cardsUnlocked[i]].DisabledColor;

                    cardsImg[i].sprite = cardsIcn[cardsUnlocked[i]];

                    cards[i].switchColors(ButtonChangeChilds.buttonState.normal);
                }
                else
                {
                    cards[i].switchColors(ButtonChangeChilds.buttonState.disabled);
                }
            }
            else
            {
                cards[i].gameObject.SetActive(false);
            }
        }
    }

    public void Click()
    {
        if (levelState == LevelState.Locked)
        {
            return;
        }

        bool needTicketToPlay = Game.Instance.CheckNeedTimeAttack();

        if (needTicketToPlay)
        {
            Game.fromLevelSelector = true;
        }

        Game.Instance.gameDifficulty = gameDifficulty;
        Game.Instance.currentLevel = numLevel;
        Game.Instance.goInGame();
    }
}
