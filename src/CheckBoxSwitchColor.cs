/*
 * Keeps a toggle's look in step with a float player preference. Start subscribes to the
 * preference's change event and applies the current value; OnDestroy unsubscribes. A value of 1
 * applies the ON colors and sprites, 0 applies the OFF ones, and any other value leaves the look
 * as it is.
 */
using UnityEngine;
using UnityEngine.UI;

public class CheckBoxSwitchColor : MonoBehaviour {
    public ScriptFieldPlayerPreferenceFloat preference;
    
    [Header("Color")]
    public bool useColor;
    public ButtonChangeChilds btnColors;
    public ColorState[] ON;
    public ColorState[] OFF;

    [Header("Image")]
    public bool useImage;
    public Image[] img;
    public Sprite[] i_ON;
    public Sprite[] i_OFF;
    
    /// <summary>
    /// These are indices into btnColors.elements. ON and OFF are read at positions 0 and 1, so each
    /// needs at least two entries.
    /// </summary>
    private int[] elemIDs = new int[2] {
        2, // Matte
        3 // Text
    };
    
    void Start () {
        preference.f.onchange += onChange;
        // Applied once at once, so the toggle matches the stored value before any change event
        // fires.
        onChange(preference.f.val);
    }
    
    
    void OnDestroy () {
        if (preference.f != null) {
            preference.f.onchange -= onChange;
        }
    }
    
    
    void onChange (float val) {
        if (val == 1) {
            if (useColor) {
                for (int i = 0; i < elemIDs.Length; i++) {
                    btnColors.elements[elemIDs[i]].NormalColor = ON[i].NormalColor;
                    btnColors.elements[elemIDs[i]].HighlightedColor = ON[i].HighlightedColor;
                    btnColors.elements[elemIDs[i]].PressedColor = ON[i].PressedColor;
                    btnColors.elements[elemIDs[i]].DisabledColor = ON[i].DisabledColor;
                }
                btnColors.forceUpdate = true;
            }
            if (useImage) {
                // i_ON and i_OFF are indexed alongside img, so each must be at least as long as
                // img.
                for (int i = 0; i < img.Length; i++) {
                    img[i].sprite = i_ON[i];
                }
            }
        } else if (val == 0) {
            if (useColor) {
                for (int i = 0; i < elemIDs.Length; i++) {
                    btnColors.elements[elemIDs[i]].NormalColor = OFF[i].NormalColor;
                    btnColors.elements[elemIDs[i]].HighlightedColor = OFF[i].HighlightedColor;
                    btnColors.elements[elemIDs[i]].PressedColor = OFF[i].PressedColor;
                    btnColors.elements[elemIDs[i]].DisabledColor = OFF[i].DisabledColor;
                }
                btnColors.forceUpdate = true;
            }
            
            if (useImage) {
                for (int i = 0; i < img.Length; i++) {
                    img[i].sprite = i_OFF[i];
                }
            }
        }
    }
}
