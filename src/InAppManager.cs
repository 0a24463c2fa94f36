/*
 * Runs the shop screen: it labels and sells four store products through PluginScript and manages
 * free-clover rewards whose progress is kept in PlayerPreferenceBool flags. Init attaches the
 * price and transaction callbacks, and purchase results arrive in inApp_CallBack, which adds
 * clovers or unlocks infinite hints. Setting pref_inAppBuyed to true calls RemoveAds through its
 * onchange subscription. listInApp indices 0 to 2 map to inAppClovers and index 3 to infinite
 * hints. Each free reward takes two clicks, first to visit and then to claim, and removeButton
 * moves spent entries to the bottom of scrollContent. When CheckAmazon.isAmazon() is true, the
 * lifecycle, purchase and pub methods return at once, while the free-reward methods still run.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class InAppManager : MonoBehaviour {

    public PlayerPreferenceBool pref_inAppBuyed;
	/// <summary>
	/// Clover amounts for listInApp indices 0 to 2, shown as +10, +50 and +100 in inAppDesc and
	/// credited on purchase.
	/// </summary>
	int[] inAppClovers = new int[]{10,50,100};
	/// <summary>
	/// Clovers granted on claim, by freeCloversTxt index: 50 each for FB, TT and WS (0 to 2) and
	/// 100 for FTW (3).
	/// </summary>
	int[] freeClovers = new int[]{50,50,50,100};
    [Header("InApp")]
    public Text[] inAppDesc;
    /// <summary>
    /// Holds one Text per listInApp entry, filled by inAppPrice_CallBack at the same index as the
    /// matching product.
    /// </summary>
    public Text[] inAppPrice;
    public Text IGInappPrice;
    public GameObject adsSpriteFromSettings;
    public Transform goAchiev;
    public RectTransform popupAchiev;

    [Header("Free")]
    public AdvancedButton inAppHints;
    public AdvancedButton freeHints;
    public AdvancedButton freeFB;
    public AdvancedButton freeTT;
    public AdvancedButton freeWS;
    public AdvancedButton freeFTW;
    /// <summary>
    /// Indexed in removeButton: 0 inAppHints, 1 freeHints, 2 FB, 3 TT, 4 WS, 5 FTW; a null entry is
    /// just not moved.
    /// </summary>
    public Transform[] separators;
    public Transform endSpacing;
    public Text[] freeCloversTxt;
    public PlayerPreferenceBool pref_HintsUsed;
    public PlayerPreferenceBool pref_FbUsed;
    public PlayerPreferenceBool pref_TtUsed;
    public PlayerPreferenceBool pref_WsUsed;
    public PlayerPreferenceBool pref_FTWused;
    public PlayerPreferenceBool pref_FbClaimed;
    public PlayerPreferenceBool pref_TtClaimed;
    public PlayerPreferenceBool pref_WsClaimed;
    public PlayerPreferenceBool pref_FTWclaimed;
    /// <summary>
    /// Deadline after which InitFree clears the daily flags and sets a new deadline.
    /// </summary>
    public PlayerPreferenceDateTime pref_timeToReset;
    public RectTransform scrollContent;

    /// <summary>
    /// Set when a purchase starts; while true, OnClickInApp ignores every click until a result
    /// clears it.
    /// </summary>
    public bool InAppIsBusy = false;

    /// <summary>
    /// Set by BuyInAppFromInGame so that a successful infinite-hints purchase also closes
    /// popupInAppIG.
    /// </summary>
    bool fromInGame=false;
    public GameObject popupInAppIG;
    
    void Awake(){
        if (CheckAmazon.isAmazon()) return;
        // remove pubs from start if in app is buyed
        if (pref_inAppBuyed.val)
        {
            // Runs before Init subscribes RemoveAds to onchange, so a purchase saved in an earlier
            // session still hides pubs at launch.
            RemoveAds(pref_inAppBuyed.val);
        }
    }
	void Start () {
        if (CheckAmazon.isAmazon()) return;
        Init();
	}
    void Init() {
        if (CheckAmazon.isAmazon()) return;

        for (int i = 0; i < inAppDesc.Length; i++)
        {
            // Expects inAppDesc to have no more than three entries, the length of inAppClovers.
            inAppDesc[i].text = "+"+inAppClovers[i].ToString();
        }
        
        // InApp
        AndroidPlugin.Inapp.loadProductDetails();
        PluginScript.Instance.InAppTransaction += inApp_CallBack;
        PluginScript.Instance.InAppPrice += inAppPrice_CallBack;
        // Replays prices already stored on listInApp entries, so labels show prices that were
        // saved before this handler was attached.
        for (int i = 0; i < PluginScript.Instance.listInApp.Count; i++)
        {
            if (!string.IsNullOrEmpty(PluginScript.Instance.listInApp[i].price))
                inAppPrice_CallBack(PluginScript.Instance.listInApp[i].identifier, PluginScript.Instance.listInApp[i].price);
        }
        // From here on, every change of pref_inAppBuyed calls RemoveAds with the new value;
        // OnDestroy removes this subscription.
        pref_inAppBuyed.onchange += RemoveAds;
    }
    void OnDestroy() {
        if (CheckAmazon.isAmazon())
            return;
        // Skips unsubscribing when PluginScript.Instance is null or a destroyed Unity object.
        if (PluginScript.Instance)
        {
            PluginScript.Instance.InAppTransaction -= inApp_CallBack;
            PluginScript.Instance.InAppPrice -= inAppPrice_CallBack;
        }
        pref_inAppBuyed.onchange -= RemoveAds;
    }
    public void BuyInAppFromInGame()
    {
        if (CheckAmazon.isAmazon()) return;
        fromInGame = true;
        // Index 3 is the infinite-hints product.
        OnClickInApp(3);
    }
    #region IN-APP
    public void OnClickInApp(int btnID)
    {
        if (CheckAmazon.isAmazon()) return;
        if (InAppIsBusy) return;
        InAppIsBusy = true;
        // btnID indexes listInApp directly; identifiers are lowercased here and in every
        // comparison below.
        string id = PluginScript.Instance.listInApp[btnID].identifier.ToLower();
        string buttonClicked = string.Empty;
        if (btnID < 3)
        {// Clovers
            buttonClicked = "Try buy " + inAppClovers[btnID] + " clovers";
            // D3 pads to three digits, so btnID 0 tracks "010Clovers" and btnID 2 tracks
            // "100Clovers".
            CommonAnalytics.TrackTryBuy(inAppClovers[btnID].ToString("D3") + "Clovers");
        }
        else 
        {//Hints
            buttonClicked = "Try buy Infinite Hints";
            CommonAnalytics.TrackTryBuy("InfiniteHints");
        }
        PluginScript.Instance.BuyFeature(id, "buy " + buttonClicked);
    }
    public void inApp_CallBack(bool buyed, PluginProps.InAppType type, string id)
    {
        if (CheckAmazon.isAmazon()) return;
        // A false buyed flag ends handling after clearing fromInGame.
        if (!buyed)
        {
            fromInGame = false;
            return;
        }

        if (type == PluginProps.InAppType.InAppFailed)
        {
            InAppIsBusy = false;
            fromInGame = false;
            if (id.ToLower() == PluginScript.Instance.listInApp[3].identifier.ToLower())
            {
                CommonAnalytics.TrackBuyFail("InfiniteHint");
            }
            else
            {
                // Maps the failed id back to its clover amount for the analytics label; an id that
                // matches none of indices 0 to 2 is tracked as "000Clovers".
                int amount = 0;
                if (id.ToLower() == PluginScript.Instance.listInApp[0].identifier.ToLower())
                    amount = inAppClovers[0];
                else if (id.ToLower() == PluginScript.Instance.listInApp[1].identifier.ToLower())
                    amount = inAppClovers[1];
                else if (id.ToLower() == PluginScript.Instance.listInApp[2].identifier.ToLower())
                    amount = inAppClovers[2];
                CommonAnalytics.TrackBuyFail(amount.ToString("D3") + "Clovers");
            }
            return;
        }

        if (type == PluginProps.InAppType.InAppBuyed || type==PluginProps.InAppType.InAppRestored || type==PluginProps.InAppType.InAppRefound) {
            // Count-1 leaves out the last entry, so with four products only indices 0 to 2, the
            // clover packs, are checked here.
            for (int i = 0; i < PluginScript.Instance.listInApp.Count-1; i++)
            {
                PluginProps.InApp inapp = PluginScript.Instance.listInApp[i];
                if (id.ToLower() == inapp.identifier.ToLower()) {
					// AddClovers also sets pref_inAppBuyed, so a clover purchase hides pubs as
					// well.
					AddClovers(inAppClovers[i]);
                    CommonAnalytics.TrackBuyOk(inAppClovers[i].ToString("D3") + "Clovers");
                    break;
                }
            }
            if (id.ToLower() == PluginScript.Instance.listInApp[3].identifier.ToLower())
            {// remove in app section
                // Unlocks infinite hints and moves the hints button to the bottom of the shop
                // list.
                Prefs.Instance.pref_infiniteHints.val = true;
                removeButton(inAppHints);

                // Calls RemoveAds through the onchange subscription made in Init.
                pref_inAppBuyed.val = true;
                InAppIsBusy = false;
                if (fromInGame)
                {
                    popupInAppIG.SetActive(false);
                    fromInGame = false;
                }
                // Restored and refund results show the RestorePurchase alert, unless the panel is
                // already showing, and use their own tracking path instead of TrackBuyOk.
                if (type == PluginProps.InAppType.InAppRestored || type == PluginProps.InAppType.InAppRefound)
                {
                    if (!LevelSelector.Instance.textNoMore.alreadyShow)
                    {
                        LevelSelector.Instance.textNoMore.alertType = NoMore.AlertType.RestorePurchase;
                        LevelSelector.Instance.textNoMore.pan.SetActive(true);
                    }
                    PluginScript.Instance.track("InApp/RestoredOk/InfiniteHint");
                }
                else{
                    CommonAnalytics.TrackBuyOk("InfiniteHint");
                }
            }
        }
    }
    void inAppPrice_CallBack(string id, string price)
    {
        if (CheckAmazon.isAmazon()) return;
        // i follows the position in listInApp so the label at the same index is updated; the loop
        // does not stop at the first match.
        int i = 0;
        foreach(PluginProps.InApp inapp in PluginScript.Instance.listInApp)
        {
            if (inapp.identifier.ToLower() == id.ToLower())
            {
                // Stores the price on the product entry, where Init reads it when replaying
                // prices.
                inapp.price = price;
                inAppPrice[i].text = price;
            }
            i++;
        }
        // The in-game popup label is matched by a fixed identifier string, not by index 3.
        if (id.ToLower()=="com.renrivan.game.wordinpieces.infinitehints")
        {
            IGInappPrice.text = price;
        }
    }
	#endregion

	void AddClovers(int amount){
        if (CheckAmazon.isAmazon()) return;
        Prefs.Instance.pref_nbClovers.val += amount;
		// Clovers are always added; the Obtain alert is filled and opened only when textNoMore is
		// not already showing, so an alert that is already open keeps its values.
		if (!LevelSelector.Instance.textNoMore.alreadyShow) {
			LevelSelector.Instance.textNoMore.nb = amount.ToString();
			LevelSelector.Instance.textNoMore.unit = TextManager.translate["clovers"];
			LevelSelector.Instance.textNoMore.alertType = NoMore.AlertType.Obtain;
			LevelSelector.Instance.textNoMore.pan.SetActive(true);
		}
        // Any credited clover purchase also sets the paid flag, which hides pubs through onchange.
        pref_inAppBuyed.val = true;
        InAppIsBusy = false;
	}
    void RemoveAds(bool needToRemove) {
        if (CheckAmazon.isAmazon()) return;
		// hides pub if any
        if (!needToRemove) return;
        // Hides every pub index from 0 to listAds.Count-1.
        for (int i=0;i<PluginScript.Instance.listAds.Count;i++)
			PluginScript.Instance.hidePub(i);
		// flag pub
        PluginScript.Instance.pub= false;
		// removes pub from settings pan
        if (adsSpriteFromSettings.activeSelf)
            adsSpriteFromSettings.SetActive(false);
        // Move I.ACHIEV button
        popupAchiev.SetParent(goAchiev);
        popupAchiev.anchorMax = popupAchiev.anchorMin = new Vector2(0.5f, 1);
        popupAchiev.localPosition = new Vector2(0, -10f);
    }

	public void showFree(){
		// Refreshes the reward buttons before closing popupMoreClovers.
		InitFree();
		LevelSelector.Instance.popupMoreClovers.SetActive(false);
	}
	public void InitFree(){
		// Uses local time, so the reset follows the device clock.
		DateTime now = DateTime.Now;
		if (now > pref_timeToReset.val) {
			// now.Date.AddDays(1) is the next local midnight: at 15:30 the new deadline is 00:00
			// of the following day, so the reset runs on the first opening after midnight.
			pref_timeToReset.val = now.Date.AddDays(1);
			ResetBtns();
		}
		checkBtns();
	}
	/// <summary>
	/// Rebuilds the reward buttons from saved flags: unused shows the res_go label, used but
	/// unclaimed shows claim, and used plus claimed removes the button, while interactable follows
	/// the claimed flag.
	/// </summary>
	void checkBtns(){
        // inAppHints and freeFTW are null-checked; the other buttons and freeCloversTxt entries
        // must be assigned.
        if (inAppHints != null)
        {
            inAppHints.interactable = !Prefs.Instance.pref_infiniteHints.val;

            if (Prefs.Instance.pref_infiniteHints.val)
                removeButton(inAppHints);
        }
		freeHints.interactable = !pref_HintsUsed.val;
		if (pref_HintsUsed.val) removeButton (freeHints);

		freeFB.interactable = !pref_FbClaimed.val;
		if (!pref_FbClaimed.val && !pref_FbUsed.val) {
			freeCloversTxt[0].text = TextManager.translate["res_go"].ToUpper();
		} else if (!pref_FbClaimed.val && pref_FbUsed.val) {
			freeCloversTxt[0].text = TextManager.translate["claim"].ToUpper();
		} else if (pref_FbClaimed.val && pref_FbUsed.val) {
			removeButton (freeFB);
		}

		freeTT.interactable = !pref_TtClaimed.val;
		if (!pref_TtClaimed.val && !pref_TtUsed.val) {
			freeCloversTxt[1].text = TextManager.translate["res_go"].ToUpper();
		} else if (!pref_TtClaimed.val && pref_TtUsed.val) {
			freeCloversTxt[1].text = TextManager.translate["claim"].ToUpper();
		} else if (pref_TtClaimed.val && pref_TtUsed.val) {
			removeButton (freeTT);
		}
		freeWS.interactable = !pref_WsClaimed.val;
		if (!pref_WsClaimed.val && !pref_WsUsed.val) {
			freeCloversTxt[2].text = TextManager.translate["res_go"].ToUpper();
		} else if (!pref_WsClaimed.val && pref_WsUsed.val) {
			freeCloversTxt[2].text = TextManager.translate["claim"].ToUpper();
		} else if (pref_WsClaimed.val && pref_WsUsed.val) {
			removeButton (freeWS);
		}
        if (freeFTW != null)
        {
            freeFTW.interactable = !pref_FTWclaimed.val;
            if (!pref_FTWclaimed.val && !pref_FTWused.val)
            {
                freeCloversTxt[3].text = TextManager.translate["res_go"].ToUpper();
            }
            else if (!pref_FTWclaimed.val && pref_FTWused.val)
            {
                freeCloversTxt[3].text = TextManager.translate["claim"].ToUpper();
            }
            else if (pref_FTWclaimed.val && pref_FTWused.val)
            {
                removeButton(freeFTW);
            }
        }
	}
	void ResetBtns(){
		// Clears only the FB, TT and WS flags; the hint and FTW flags keep their values.
		pref_FbUsed.val = pref_TtUsed.val = pref_WsUsed.val = false;
		pref_FbClaimed.val = pref_TtClaimed.val = pref_WsClaimed.val = false;
	}
	/// <summary>
	/// First click marks the reward used, shows claim and opens the page; the second credits
	/// freeClovers[0], 50, removes the button and shows the Obtain alert; once claimed, clicks do
	/// nothing.
	/// </summary>
	public void ClickFreeFB(){
		int id = 0;
		if (!pref_FbUsed.val && !pref_FbClaimed.val) {
			freeCloversTxt [id].text = TextManager.translate ["claim"].ToUpper ();
			pref_FbUsed.val = true;
			PluginScript.Instance.showMagmaFacebook ();
            PluginScript.Instance.track("Shop-LevelSelector/FacebookClicked");
        } else if (pref_FbUsed.val && !pref_FbClaimed.val) {
			pref_FbClaimed.val = true;
            removeButton(freeFB);
			Prefs.Instance.pref_nbClovers.val += freeClovers [id];
			if (!LevelSelector.Instance.textNoMore.alreadyShow) {
				LevelSelector.Instance.textNoMore.nb = freeClovers [id].ToString ();
				LevelSelector.Instance.textNoMore.unit = TextManager.translate ["clovers"];
				LevelSelector.Instance.textNoMore.alertType = NoMore.AlertType.Obtain;
				LevelSelector.Instance.textNoMore.pan.SetActive (true);
			}
            PluginScript.Instance.track("Shop-LevelSelector/FacebookClaimed");
        }
	}
	/// <summary>
	/// Same two-click flow as ClickFreeFB, crediting freeClovers[1], 50, and opening a web page on
	/// the first click.
	/// </summary>
	public void ClickFreeTT(){
		int id = 1;
		if (!pref_TtUsed.val && !pref_TtClaimed.val) {
			freeCloversTxt [id].text = TextManager.translate ["claim"].ToUpper ();
			pref_TtUsed.val = true;
            Application.OpenURL("https://twitter.com/renrivan");
            PluginScript.Instance.track("Shop-LevelSelector/TwitterClicked");
        } else if (pref_TtUsed.val && !pref_TtClaimed.val) {
			pref_TtClaimed.val = true;
            removeButton(freeTT);
            Prefs.Instance.pref_nbClovers.val += freeClovers [id];
			if (!LevelSelector.Instance.textNoMore.alreadyShow) {
				LevelSelector.Instance.textNoMore.nb = freeClovers [id].ToString ();
				LevelSelector.Instance.textNoMore.unit = TextManager.translate ["clovers"];
				LevelSelector.Instance.textNoMore.alertType = NoMore.AlertType.Obtain;
				LevelSelector.Instance.textNoMore.pan.SetActive (true);
			}
            PluginScript.Instance.track("Shop-LevelSelector/TwitterClaimed");
        }
    }
	/// <summary>
	/// Same two-click flow, crediting freeClovers[2], 50, after the first click opens a web page.
	/// </summary>
	public void ClickFreeWS(){
		int id = 2;
		if (!pref_WsUsed.val && !pref_WsClaimed.val) {
			freeCloversTxt [id].text = TextManager.translate ["claim"].ToUpper ();
			pref_WsUsed.val = true;
            Application.OpenURL("https://m.renrivan.com/");
            PluginScript.Instance.track("Shop-LevelSelector/WebSiteClicked");
        } else if (pref_WsUsed.val && !pref_WsClaimed.val) {
			pref_WsClaimed.val = true;
            removeButton(freeWS);
			Prefs.Instance.pref_nbClovers.val += freeClovers [id];
			if (!LevelSelector.Instance.textNoMore.alreadyShow) {
				LevelSelector.Instance.textNoMore.nb = freeClovers [id].ToString ();
				LevelSelector.Instance.textNoMore.unit = TextManager.translate ["clovers"];
				LevelSelector.Instance.textNoMore.alertType = NoMore.AlertType.Obtain;
				LevelSelector.Instance.textNoMore.pan.SetActive (true);
			}
            PluginScript.Instance.track("Shop-LevelSelector/WebSiteClaimed");
        }
	}
    public void ClickFreeFTW(){
		int id = 3;
		if (!pref_FTWused.val && !pref_FTWclaimed.val) {
			freeCloversTxt [id].text = TextManager.translate ["claim"].ToUpper ();
			pref_FTWused.val = true;
            // The package name with its fixed prefix removed fills the source, medium and campaign
            // fields of the referrer parameter.
            string subStr = AndroidPlugin.Core.PackageName.Replace("com.renrivan.game.", string.Empty);
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.renrivan.game.FindTheWord.free&referrer=utm_source%3D" + subStr + "-FreeClovers%26utm_medium%3D" + subStr + "-FreeClovers%26utm_campaign%3D" + subStr + "-FreeClovers");
            PluginScript.Instance.track("Shop-LevelSelector/FindTheWordClicked");
        } else if (pref_FTWused.val && !pref_FTWclaimed.val) {
			pref_FTWclaimed.val = true;
            removeButton(freeFTW);
			// FTW credits freeClovers[3], 100 clovers, and is not cleared by ResetBtns.
			Prefs.Instance.pref_nbClovers.val += freeClovers [id];
			if (!LevelSelector.Instance.textNoMore.alreadyShow) {
				LevelSelector.Instance.textNoMore.nb = freeClovers [id].ToString ();
				LevelSelector.Instance.textNoMore.unit = TextManager.translate ["clovers"];
				LevelSelector.Instance.textNoMore.alertType = NoMore.AlertType.Obtain;
				LevelSelector.Instance.textNoMore.pan.SetActive (true);
			}
            PluginScript.Instance.track("Shop-LevelSelector/FindTheWordClaimed");
        }
	}
    /// <summary>
    /// Disables the button and moves it to the end of scrollContent: reattaching a child appends it
    /// as the last sibling, so the separator goes first, then the button, then endSpacing, which
    /// stays last; a button matching no field is only disabled.
    /// </summary>
    public void removeButton(AdvancedButton adv)
    {
        adv.interactable = false;
        if (adv == inAppHints) {
            adv.transform.SetParent(null);

            if (separators[0] != null)
            {
                separators[0].SetParent(null);
                separators[0].SetParent(scrollContent);
                // SetParent keeps world scale by default, so local scale is set back to one after
                // each move.
                separators[0].transform.localScale = Vector3.one;
            }

            adv.transform.SetParent(scrollContent);
            adv.transform.localScale = Vector3.one;

            endSpacing.SetParent(null);
            endSpacing.SetParent(scrollContent);
            endSpacing.transform.localScale = Vector3.one;

        }
        else if (adv == freeHints) {
            adv.transform.SetParent(null);

            if (separators[1] != null)
            {
                separators[1].SetParent(null);
                separators[1].SetParent(scrollContent);
                separators[1].transform.localScale = Vector3.one;
            }
            adv.transform.SetParent(scrollContent);
            adv.transform.localScale = Vector3.one;

            endSpacing.SetParent(null);
            endSpacing.SetParent(scrollContent);
            endSpacing.transform.localScale = Vector3.one;
        }
        else if (adv == freeFB) {
            adv.transform.SetParent(null);

            if (separators[2] != null)
            {
                separators[2].SetParent(null);
                separators[2].SetParent(scrollContent);
                separators[2].transform.localScale = Vector3.one;
            }
            adv.transform.SetParent(scrollContent);
            adv.transform.localScale = Vector3.one;

            endSpacing.SetParent(null);
            endSpacing.SetParent(scrollContent);
            endSpacing.transform.localScale = Vector3.one;
        }
        else if (adv == freeTT) {
            adv.transform.SetParent(null);

            if (separators[3] != null)
            {
                separators[3].SetParent(null);
                separators[3].SetParent(scrollContent);
                separators[3].transform.localScale = Vector3.one;
            }
            adv.transform.SetParent(scrollContent);
            adv.transform.localScale = Vector3.one;

            endSpacing.SetParent(null);
            endSpacing.SetParent(scrollContent);
            endSpacing.transform.localScale = Vector3.one;
        }
        else if (adv == freeWS) {
            adv.transform.SetParent(null);

            if (separators[4] != null)
            {
                separators[4].SetParent(null);
                separators[4].SetParent(scrollContent);
                separators[4].transform.localScale = Vector3.one;
            }
            adv.transform.SetParent(scrollContent);
            adv.transform.localScale = Vector3.one;

            endSpacing.SetParent(null);
            endSpacing.SetParent(scrollContent);
            endSpacing.transform.localScale = Vector3.one;
        }
        else if (adv == freeFTW)
        {
            adv.transform.SetParent(null);

            if (separators[5] != null)
            {
                separators[5].SetParent(null);
                separators[5].SetParent(scrollContent);
                separators[5].transform.localScale = Vector3.one;
            }
            adv.transform.SetParent(scrollContent);
            adv.transform.localScale = Vector3.one;

            endSpacing.SetParent(null);
            endSpacing.SetParent(scrollContent);
            endSpacing.transform.localScale = Vector3.one;
        }
    }
}
