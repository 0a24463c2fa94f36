/*
 * Toggles one pub, picked by pubID, around a set of popups: it is hidden when a popup opens and
 * shown again only when the in-app flag is unset and no listed popup is active.
 */
using UnityEngine;

public class HidePubPopup : MonoBehaviour {
    public GameObject[] popups;
    int pubID = -1;
    public void SetPubID(int id) {
        pubID = id;
    }
    public void CheckNeedToShowPub() {
        if (LevelSelector.Instance.inApp.pref_inAppBuyed.val)
            return;
        // Becomes true when any listed popup is active, which blocks showPub; null entries are
        // skipped.
        bool showpub = false;
        foreach(GameObject g in popups) {
            if (g != null) {
                if (g.activeSelf) {
                    showpub = true;
                    break;
                }
            }
        }
        if (!showpub)PluginScript.Instance.showPub(pubID);
    }
    public void OnPopupEnable(GameObject pan) {
        PluginScript.Instance.hidePub(pubID);
    }
    public void OnPopupDisable(GameObject pan) {
        if (LevelSelector.Instance.inApp.pref_inAppBuyed.val)
            return;
        if (!pan.activeSelf) return;
        PluginScript.Instance.showPub(pubID);
    }
}
