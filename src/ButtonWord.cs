/*
 * A selectable word button in play: it shows its word in capitals and keeps the ButtonChangeChilds
 * sprite table in step with the game mode. OnEnable fills missing references and sets the base
 * sprites, and Click marks the word as pressed and pinned, then passes it to Game.OnWordClick.
 */
using UnityEngine;
using System.Collections.Generic;

using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ButtonWord : MonoBehaviour {
    public Text wordText;

    public string word;

    public List<string> leftPossibilities;
    public List<string> rightPossibilities;

    public AdvancedButton advBtn;
    public ButtonChangeChilds setColors;
    public Sprite BtnOn;
    public Sprite BtnOff;
    public Sprite BtnTaOn;
    public Sprite BtnTaOff;
    public Sprite whiteBtn;
    private Image btnImage;
    // Use this for initialization
    void Start () {
        setText(word);
    }

    // Update is called once per frame
    void Update () {
	
	}
	void OnEnable(){
        if (advBtn == null)
        {
            advBtn = GetComponent<AdvancedButton>();
        }

        if (setColors == null)
        {
            setColors = GetComponent<ButtonChangeChilds>();
        }

        if (btnImage == null)
        {
            btnImage = GetComponent<Image>();
        }

        // Needs setColors, which is resolved just above.
        SetBaseSprites();
    }

    public void SetWhiteSprite()
    {
        if (Game.Instance.modeTimeAttack)
        {
            setColors.elements[0].NormalSprite = whiteBtn;
            setColors.elements[0].HighlightedSprite = whiteBtn;
            setColors.elements[0].PressedSprite = whiteBtn;
            setColors.elements[0].DisabledSprite = whiteBtn;
        }
        else
        {
            setColors.elements[0].NormalSprite = whiteBtn;
            setColors.elements[0].HighlightedSprite = whiteBtn;
            setColors.elements[0].PressedSprite = whiteBtn;
            setColors.elements[0].DisabledSprite = whiteBtn;
        }

        btnImage.sprite = whiteBtn;
        setColors.forceUpdate = true;
    }

    /// <summary>
    /// Time-attack and normal modes use separate sprite pairs; in both, only the pressed state
    /// shows the On sprite.
    /// </summary>
    public void SetBaseSprites()
    {
        if (Game.Instance.modeTimeAttack)
        {
            setColors.elements[0].NormalSprite = BtnTaOff;
            setColors.elements[0].HighlightedSprite = BtnTaOff;
            setColors.elements[0].PressedSprite = BtnTaOn;
            setColors.elements[0].DisabledSprite = BtnTaOff;
        }
        else
        {
            setColors.elements[0].NormalSprite = BtnOff;
            setColors.elements[0].HighlightedSprite = BtnOff;
            setColors.elements[0].PressedSprite = BtnOn;
            setColors.elements[0].DisabledSprite = BtnOff;
        }
        
        setColors.forceUpdate = true;
    }
    public void setText(string Word)
    {
        word = Word;
        wordText.text = word.ToUpper();
    }

    public void StartClick()
    {
        // Plays the second click sound when the first found syllable is already pinned, and the
        // first sound otherwise.
        if (Game.Instance.syllFound[0].setColors.stayActif)
        {
            advBtn.clipSound = Game.Instance.sfx_clickSyll[1];
        }
        else
        {
            advBtn.clipSound = Game.Instance.sfx_clickSyll[0];
        }
    }
    public void Click()
    {
        // A click while play is blocked skips the word-validation animation and then returns
        // below, so it never selects the word.
        if (!Game.Instance.canPlay)
        { 
            Game.Instance.SkipAnimValidWord();
        }

        if (!Game.Instance.canPlay || string.IsNullOrEmpty(word))
        {
            return;
        }

        // The pressed state is applied before stayActif is set because the stayActif branch of
        // switchColors changes colours only, so the pressed sprite would otherwise not show.
        setColors.switchColors(ButtonChangeChilds.buttonState.pressed);
        setColors.stayActif = true;

        Game.Instance.OnWordClick(this);

        
    }

}
