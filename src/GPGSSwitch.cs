/*
 * Drives the Google Play Games sign-in button and the related leaderboard buttons from the current
 * sign-in state; every method returns at once on Amazon devices. Start subscribes onChange to the
 * sign-in succeeded, failed and canceled events and applies the state straight away, and OnDestroy
 * removes those handlers. onChange recolors the main and leaderboard buttons, swaps sprites, sets
 * the labels and enables or disables the listed buttons. ShowPopup, ClickConnect and
 * goLeaderboards turn a tap into login, logout, the popup or the leaderboards, depending on
 * whether the player is signed in.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using AndroidPlugin;

public class GPGSSwitch : MonoBehaviour {
    public Text[] texts;
    public GameObject popup_GPGS;
    public Image icn;
    public Sprite s_GPGS, s_GC;
    
    [Header("Color")]
    public bool useColor;
    public ButtonChangeChilds btnColors;
    public ButtonChangeChilds[] GPGS_Btns;
    public AdvancedButton[] GPGS_BtnsDisabled;
    public ColorState[] ON;
    public ColorState[] ACTIF;
    public ColorState[] OFF;
    
    [Header("Image")]
    public bool useImage;
    public Image[] imgs;
    public Sprite i_ON, i_ACTIF, i_OFF;
    
    /// <summary>
    /// elemIDs index btnColors.elements, and leaderIDs index each GPGS_Btns entry's elements. Both
    /// pair with ON, ACTIF and OFF at positions 0 and 1.
    /// </summary>
    public int[] elemIDs = new int[2] {
        2, // Matte
        3 // Text
    };

    public int[] leaderIDs = new int[2] {
        0, // Matte
        1 // Text
    };
    
    
    void Start () {
        // On Amazon no handlers are attached; removing them in OnDestroy then changes nothing.
        if (CheckAmazon.isAmazon ()) {
            return;
        }
        
        CollectionEventManager.eventGameServices_onSignInSucceeded += onChange;
        CollectionEventManager.eventGameServices_onSignInFailed += onChange;
        CollectionEventManager.eventGameServices_onSignInCanceled += onChange;
        onChange();
    }

    void OnDestroy () {
        CollectionEventManager.eventGameServices_onSignInSucceeded -= onChange;
        CollectionEventManager.eventGameServices_onSignInFailed -= onChange;
        CollectionEventManager.eventGameServices_onSignInCanceled -= onChange;
    }

    public void ShowPopup () {
        if (CheckAmazon.isAmazon ()) {
            return;
        }

        // A signed-out player is sent to login instead of to the popup.
        if (!GameServices.isSignedIn()) {
            ClickConnect ();
            return;     
        }

        if (!popup_GPGS.activeSelf) {
            popup_GPGS.SetActive (true);
        }
    }
    
    public void ClickConnect () {
        if (CheckAmazon.isAmazon ()) {
            return;
        }

        // Acts as a toggle: signed in logs out, signed out logs in.
        if (GameServices.isSignedIn ()) {
            PluginUtils.shared.PlayServicesLogout ();
        } else {
            PluginUtils.shared.PlayServicesLogin ();
        }
    }
    
    void onChange () {
        if (CheckAmazon.isAmazon ()) {
            return;
        }

        if (icn.sprite != s_GPGS) {
            icn.sprite = s_GPGS;
        }

        if (GameServices.isSignedIn ()) {
            if (useColor) {
                for (int i = 0; i < elemIDs.Length; i++) {
                    btnColors.elements[elemIDs[i]].NormalColor = ON[i].NormalColor;
                    btnColors.elements[elemIDs[i]].HighlightedColor = ON[i].HighlightedColor;
                    btnColors.elements[elemIDs[i]].PressedColor = ON[i].PressedColor;
                    btnColors.elements[elemIDs[i]].DisabledColor = ON[i].DisabledColor;
                    // Leaderboard buttons take ACTIF colors while signed in, and the same OFF
                    // colors as the main button while signed out.
                    for (int j = 0; j < GPGS_Btns.Length; j ++) {
                        GPGS_Btns [j].elements [leaderIDs [i]].NormalColor = ACTIF [i].NormalColor;
                        GPGS_Btns [j].elements [leaderIDs [i]].HighlightedColor = ACTIF [i].HighlightedColor;
                        GPGS_Btns [j].elements [leaderIDs [i]].PressedColor = ACTIF [i].PressedColor;
                        GPGS_Btns [j].elements [leaderIDs [i]].DisabledColor = ACTIF [i].DisabledColor;                        
                    }
                }
            }
            
            if (useImage) {
                for (int i = 0; i < imgs.Length; i++) {
                    // The first image gets i_ON and the rest get i_ACTIF.
                    if (i == 0) {
                        imgs [i].sprite = i_ON;
                    } else {
                        imgs [i].sprite = i_ACTIF;
                    }
                }
            }
            
            // When signed in, texts needs at least two entries: the first reads GOOGLE PLAY and
            // the second the translated disconnect label. When signed out, every text shows the
            // translated connect label.
            texts[0].text = "Google Play".ToUpper();            
            texts[1].text = TextManager.translate["res_google_disconnect"].ToUpper();            
            
            // The listed buttons are interactable only while the player is signed in.
            foreach (AdvancedButton btn in GPGS_BtnsDisabled) {
                btn.interactable = true;
            }

        } else {
            if (useColor) {
                for (int i = 0; i < elemIDs.Length; i++) {
                    btnColors.elements[elemIDs[i]].NormalColor = OFF[i].NormalColor;
                    btnColors.elements[elemIDs[i]].HighlightedColor = OFF[i].HighlightedColor;
                    btnColors.elements[elemIDs[i]].PressedColor = OFF[i].PressedColor;
                    btnColors.elements[elemIDs[i]].DisabledColor = OFF[i].DisabledColor;
                    for (int j = 0; j < GPGS_Btns.Length; j ++) {
                        GPGS_Btns [j].elements [leaderIDs [i]].NormalColor = OFF [i].NormalColor;
                        GPGS_Btns [j].elements [leaderIDs [i]].HighlightedColor = OFF [i].HighlightedColor;
                        GPGS_Btns [j].elements [leaderIDs [i]].PressedColor = OFF [i].PressedColor;
                        GPGS_Btns [j].elements [leaderIDs [i]].DisabledColor = OFF [i].DisabledColor;                        
                    }
                }
            }
            
            if (useImage) {
                for (int i = 0; i < imgs.Length; i++) {
                    imgs[i].sprite = i_OFF;
                }
            }
            
            foreach (Text text in texts) {
                text.text = TextManager.translate["res_google_connect"].ToUpper();
            }            

            foreach (AdvancedButton btn in GPGS_BtnsDisabled) {
                btn.interactable = false;
            }
        }
        
        // forceUpdate is set on every change, whether or not useColor is set.
        btnColors.forceUpdate = true;
        foreach (ButtonChangeChilds btn in GPGS_Btns) {
            btn.forceUpdate = true;
        }
    }
    
    public void goLeaderboards () {
        if (CheckAmazon.isAmazon ()) {
            return;
        }

        // Leaderboards open only when the player is signed in; otherwise the tap starts login.
        if (GameServices.isSignedIn ()) {
            PluginUtils.shared.LoadLeaderboards ();
        } else {
            PluginUtils.shared.PlayServicesLogin ();
        }
    }

}
