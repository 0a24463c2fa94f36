/*
 * Drives the visual states of a button by recolouring, and optionally re-spriting, a list of child
 * graphics and outlines. Pointer events and Update's polling of the interactable flag of an
 * AdvancedButton or Button all lead into switchColors, going through isDisabled for the normal and
 * disabled cases. When a Collider2D is present, OnEnable switches the AdvancedButton off, and the
 * OnMouse callbacks switch it on only while the left button is held over the collider; the pointer
 * handlers ignore events while it is off. OnPointerDown can also start a ButtonBubble effect, and
 * stayActif pins every element to its pressed colour.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic;

/// <summary>
/// ExecuteInEditMode lets Update run outside play mode too, so ticking forceUpdate in the inspector
/// reapplies the colours.
/// </summary>
[ExecuteInEditMode]
public class ButtonChangeChilds : MonoBehaviour, IEventSystemHandler, IPointerEnterHandler, IPointerDownHandler, IPointerExitHandler ,IPointerUpHandler
{
    public enum buttonState
    {
        normal,
        highlighted,
        pressed,
        disabled
    }

    public List<ElementsChildColors> elements = new List<ElementsChildColors>();
    public AdvancedButton advancedButton;
    public Button button;
    /// <summary>
    /// Last interactable value seen, shared by the AdvancedButton and Button checks in both Update
    /// and OnEnable.
    /// </summary>
    private bool lastInteractable;
    /// <summary>
    /// Other scripts set this after editing element colours or sprites; the next Update reapplies
    /// the colours and clears the flag.
    /// </summary>
    public bool forceUpdate;
    public bool needBubble;
    public ButtonBubble bubblesFx;

    /// <summary>
    /// While true, switchColors ignores the requested state and shows every affected element in its
    /// pressed colour.
    /// </summary>
    public bool stayActif;

    public Collider2D collid;

    /// <summary>
    /// True while the mouse has switched the AdvancedButton on through the collider; it only
    /// matters when collid is set.
    /// </summary>
    private bool onBtn;

    /// <summary>
    /// Set on pointer down and cleared on pointer up, so the pressed look comes back when the held
    /// pointer re-enters the button.
    /// </summary>
    private bool pressed;
    void Update()
    {
        // Colours change only when interactable flips or forceUpdate is set, not every frame. When
        // both buttons exist, the first block clears forceUpdate and updates lastInteractable
        // before the second block runs.
        if (advancedButton != null)
        {
            if (advancedButton.interactable != lastInteractable || forceUpdate)
            {
                isDisabled(!advancedButton.interactable);

                lastInteractable = advancedButton.interactable;
                forceUpdate = false;
            }
        }

        if (button != null)
        {
            if (button.interactable != lastInteractable || forceUpdate)
            {
                isDisabled(!button.interactable);

                lastInteractable = button.interactable;
                forceUpdate = false;
            }
        }
    }

    void OnEnable()
    {
        if (GetComponent<Collider2D>())
        {
            collid = GetComponent<Collider2D>();
        }

        // Missing references are looked up on this object, and an empty UI link on the
        // AdvancedButton is filled from the scene, before the current state is applied.
        if (advancedButton == null)
        {
            advancedButton = GetComponent<AdvancedButton>();

            if (advancedButton != null && advancedButton.ui == null)
            {
                advancedButton.ui = FindObjectOfType<UI>();
            }
        }
        if (advancedButton != null)
        {
            if (advancedButton.ui == null)
            {
                advancedButton.ui = FindObjectOfType<UI>();
            }

            lastInteractable = advancedButton.interactable;
            isDisabled(!advancedButton.interactable);
        }

        if (button == null)
        {
            button = GetComponent<Button>();
        }
        if (button != null)
        {
            lastInteractable = button.interactable;
            isDisabled(!button.interactable);
        }

        // With a collider, the AdvancedButton starts switched off, and only OnMouseOver turns it
        // back on, while the left mouse button is down over the collider.
        if (collid != null && advancedButton != null && advancedButton.enabled)
        {
            advancedButton.enabled = false;
            onBtn = false;
        }
    }
    void OnMouseOver()
    {
        if (collid != null && advancedButton != null)
        {
            // Because the button is re-enabled only while held, hovering alone does nothing; if
            // the press began earlier, the pressed colours come back at once.
            if (!advancedButton.enabled && Input.GetMouseButton(0))
            {
                advancedButton.enabled = true;
                onBtn = true;

                if (pressed && advancedButton.interactable)
                    switchColors(buttonState.pressed);
            }
        }
    }
    void OnMouseExit()
    {
        if (collid != null && advancedButton != null)
        {
            // Leaving the collider switches the AdvancedButton off again and drops the elements
            // back to their normal or disabled look.
            if (advancedButton.enabled)
            {
                advancedButton.enabled = false;
                onBtn = false;
                isDisabled(!advancedButton.interactable);
            }
        }
    }
    /// <summary>
    /// Maps the interactable flag to the normal or disabled state; pointer exit and pointer up use
    /// it to leave the highlighted or pressed look.
    /// </summary>
    void isDisabled(bool disabled)
    {
        if (!disabled)
        {
            switchColors(buttonState.normal);
        }
        else
        {
            switchColors(buttonState.disabled);
        }
    }

    #region "IPointer events"
    public void OnPointerEnter(PointerEventData eventData)
    {
        // The same gate appears in every pointer handler: with a collider, events are ignored
        // while the AdvancedButton is off and the mouse has not switched it on.
        if (collid != null && advancedButton != null && !advancedButton.enabled && !onBtn)
        { 
            return;
        }

        if ((advancedButton != null && advancedButton.interactable) || (button != null && button.interactable))
        {
            if (pressed)
            {
                switchColors(buttonState.pressed);
            }
            else
            {
                switchColors(buttonState.highlighted);
            }
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        // Recorded before the gate, so a press that starts while the AdvancedButton is off still
        // counts once OnMouseOver turns it on.
        pressed = true;

        if (collid != null && advancedButton != null && !advancedButton.enabled && !onBtn)
        {
            return;
        }
        if ((advancedButton != null && advancedButton.interactable) || (button != null && button.interactable))
        {
            switchColors(buttonState.pressed);

            if (needBubble)
            {
                if (bubblesFx == null)
                {
                    bubblesFx = FindObjectOfType<ButtonBubble>();
                }
                if (bubblesFx != null)
                {
                    ElementsChildColors targetColor = null;
                    // There is no break, so the last element whose graphic is named foreground
                    // wins; without one the first element is used, so elements needs at least one
                    // entry.
                    foreach (ElementsChildColors item in elements)
                    {
                        if (item.GElement != null && item.GElement.name == "foreground")
                        {
                            targetColor = item;
                        }
                    }
                    if (targetColor == null)
                    {
                        targetColor = elements[0];
                    }
                    // Index of the newest touch; with no touches this is -1, and
                    // ButtonBubble.Click returns before using it.
                    int touchID = Input.touchCount - 1;

                    bubblesFx.Click(transform, targetColor, touchID);
                }
            }
        }
    }
    public void OnPointerExit(PointerEventData eventData)
    {
        if (collid != null && advancedButton != null && !advancedButton.enabled && !onBtn)
        {
            return;
        }

        if (advancedButton != null)
        {
            isDisabled(!advancedButton.interactable);
        }

        if (button != null)
        {
            isDisabled(!button.interactable);
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        pressed = false;

        if (collid != null && advancedButton != null && !advancedButton.enabled && !onBtn)
        {
            return;
        }
        if (advancedButton != null)
        {
            isDisabled(!advancedButton.interactable);
        }
        if (button != null)
        {
            isDisabled(!button.interactable);
        }
    }
    #endregion

    public void switchColors(buttonState state)
    {
        if (elements == null)
        { 
            return; 
        }

        // Pinned pressed look: only colours change here, and sprites stay as they are.
        if (stayActif)
        {
            foreach (ElementsChildColors element in elements)
            {
                if (element.Affected)
                {
                    if (element.GElement != null)
                    {
                        element.GElement.color = element.PressedColor;
                    }

                    if (element.OElement != null)
                    {
                        element.OElement.effectColor = element.PressedColor;
                    }
                }
            }
            return;
        }

        // Elements whose Affected flag is false are never touched.
        foreach (ElementsChildColors element in elements)
        {
            if (element.Affected)
            {
                switch (state)
                {
                    case buttonState.normal:
                        if (element.GElement != null)
                        {
                            element.GElement.color = element.NormalColor;

                            if (element.NormalSprite != null)
                            {
                                element.GElement.GetComponent<Image>().sprite = element.NormalSprite;
                            }
                        }
                        if (element.OElement != null)
                        {
                            element.OElement.effectColor = element.NormalColor;
                        }
                        break;
                    case buttonState.highlighted:
                        if (element.GElement != null)
                        {
                            element.GElement.color = element.HighlightedColor;

                            // Sprites swap only for elements that have a NormalSprite; a missing
                            // highlighted or pressed sprite falls back to it.
                            if (element.NormalSprite != null)
                            {
                                if (element.HighlightedSprite != null)
                                {                                        
                                    element.GElement.GetComponent<Image>().sprite = element.HighlightedSprite;
                                }
                                else
                                {
                                    element.GElement.GetComponent<Image>().sprite = element.NormalSprite;
                                }
                            }
                        }
                        if (element.OElement != null)
                        {
                            element.OElement.effectColor = element.HighlightedColor;
                        }
                        break;
                    case buttonState.pressed:
                        if (element.GElement != null)
                        {
                            element.GElement.color = element.PressedColor;

                            if (element.NormalSprite != null)
                            {
                                if (element.PressedSprite != null)
                                {
                                    element.GElement.GetComponent<Image>().sprite = element.PressedSprite;
                                }
                                else
                                {
                                    element.GElement.GetComponent<Image>().sprite = element.NormalSprite;
                                }
                            }
                        }
                        if (element.OElement != null)
                        {
                            element.OElement.effectColor = element.PressedColor;
                        }
                        break;
                    case buttonState.disabled:
                        if (element.GElement != null)
                        {
                            element.GElement.color = element.DisabledColor;

                            // Unlike the other states, disabled has no fallback: without a
                            // DisabledSprite the current sprite is kept.
                            if (element.DisabledSprite != null)
                            {
                                element.GElement.GetComponent<Image>().sprite = element.DisabledSprite;
                            }
                        }
                        if (element.OElement != null)
                        {
                            element.OElement.effectColor = element.DisabledColor;
                        }
                        break;
                    default:
                        break;
                }
            }
        }
    }

}
/// <summary>
/// Settings for one child: the graphic and/or outline to recolour, one colour and one optional
/// sprite for each buttonState, and whether switchColors changes it at all.
/// </summary>
[System.Serializable]
public class ElementsChildColors
{
    public Graphic GElement;
    public Outline OElement;
    public Color NormalColor;
    public Color HighlightedColor;
    public Color PressedColor;
    public Color DisabledColor;

    public Sprite NormalSprite;
    public Sprite HighlightedSprite;
    public Sprite PressedSprite;
    public Sprite DisabledSprite;

    public bool Affected;
}
/// <summary>
/// The four state colours on their own, used as a source table to fill ElementsChildColors entries.
/// </summary>
[System.Serializable]
public class ColorState
{
    public Color NormalColor;
    public Color HighlightedColor;
    public Color PressedColor;
    public Color DisabledColor;
}
