/*
 * On Amazon devices, reworks the scene as the component wakes. It clears the game-center and
 * Android in-app flags on the plugin singleton, destroys the listed objects and rewrites the
 * listed UI elements from their stored values. Each UiElement's affect flags choose which
 * RectTransform properties change. The onlySize and onlyOffset pairs limit a change to one axis,
 * and setting both or neither applies both. Elements that belong to an inactive panel get that
 * panel's animation reinitialised and readied. Other scripts call the static isAmazon for the same
 * check.
 */
using AndroidPlugin;
using UnityEngine;
using System.Collections.Generic;

public class CheckAmazon : MonoBehaviour {
    public List <GameObject> objectsNeedToDisable = new List<GameObject>();
    public List <UiElement> objectNeedToMove = new List<UiElement>();

    /// <summary>
    /// Awake runs before any Start, so scripts that read the plugin flags or the layout in Start
    /// already see the Amazon values.
    /// </summary>
    void Awake () {
        StartScript();
    }
    

    private void StartScript () {
        if (CheckAmazon.isAmazon()) {
            // The singleton may not exist yet; in that case the flags are left alone.
            if (PluginScript.Instance != null) {
                PluginScript.Instance.gameCenter = false;
                PluginScript.Instance.inAppAndroid = false;
            }

            foreach (GameObject go in objectsNeedToDisable) {
                Destroy(go);
            }

            foreach (UiElement el in objectNeedToMove) {
                if (el.affectPosition) {
                    el.rectTransform.anchoredPosition = el.newPosition;
                }

                if (el.affectSize) {
                    // Example: with onlySizeX set, onlySizeY clear, newSize (200,50) and a current
                    // size of (100,80), the result is (200,80). When both flags are equal, newSize
                    // is used whole.
                    el.rectTransform.sizeDelta = el.onlySizeX && !el.onlySizeY ? new Vector2(el.newSize.x, el.rectTransform.sizeDelta.y) :
                                                 !el.onlySizeX && el.onlySizeY ? new Vector2(el.rectTransform.sizeDelta.x, el.newSize.y) :
                                                                                 el.newSize;
                }

                if (el.affectOffset) {
                    el.rectTransform.offsetMin =    el.onlyOffsetX && !el.onlyOffsetY ? new Vector2(el.newOffsetMin.x, el.rectTransform.offsetMin.y) :
                                                   !el.onlyOffsetX &&  el.onlyOffsetY ? new Vector2(el.rectTransform.offsetMin.x, el.newOffsetMin.y) :
                                                                                         el.newOffsetMin;

                    // The y of newOffsetMax is negated when applied, so it is stored as a positive
                    // inset from the top. offsetMin takes its values as stored.
                    el.rectTransform.offsetMax =    el.onlyOffsetX && !el.onlyOffsetY ? new Vector2(el.newOffsetMax.x, el.rectTransform.offsetMax.y) :
                                                   !el.onlyOffsetX &&  el.onlyOffsetY ? new Vector2(el.rectTransform.offsetMax.x, -el.newOffsetMax.y) :
                                                                                        new Vector2(el.newOffsetMax.x, -el.newOffsetMax.y);
                }

                if (el.affectAnchor) {
                    el.rectTransform.anchorMin = el.newAnchorMin;
                    el.rectTransform.anchorMax = el.newAnchorMax;
                }

                if (el.affectPivot) {
                    el.rectTransform.pivot = el.newPivot;
                }

                if (el.affectRotation) {
                    el.rectTransform.localRotation = el.newRotation;
                }

                if (el.affectScale) {
                    el.rectTransform.localScale = el.newScale;
                }

                if (el.pan != null) {
                    // Only a panel that is currently inactive is reinitialised, at entry panIndex
                    // of its anim array.
                    if (!el.pan.gameObject.activeSelf) {
                        if (el.affectTransition) {
                            el.pan.anim[el.panIndex].mode = el.newTransition;
                        }
                        el.pan.anim[el.panIndex].init();
                        el.pan.SetReadyToShow();
                    }
                }
            }
        }
    }
    
    public static bool isAmazon(){
        if (AndroidPlugin.Core.IsAmazon()) {
            return true;
        } else {
            return false;
        }
    }
}
