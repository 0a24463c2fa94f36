using UnityEngine;

using UnityEngine.UI;

public class ChangeFlag : MonoBehaviour
{
    public Image icn;
    public CanvasGroup cg;
    public Sprite[] flags;
	// Use this for initialization
	void Start ()
    {
        // Follows language changes as well as setting the flag at start.
        Prefs.Instance.pref_lastLangUsed.onchange +=goChangeFlag;
        goChangeFlag(Prefs.Instance.pref_lastLangUsed.val);
    }

    void OnDestroy ()
    {
        if (Prefs.Instance != null)
        {
            Prefs.Instance.pref_lastLangUsed.onchange -= goChangeFlag;
        }
    }
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    void goChangeFlag(int flagID)
    {
        // Chinese hides the flag through the CanvasGroup while still setting a sprite, so flags
        // needs an entry for every language.
        if (flagID == (int)Lang.Chinese)
        {
            cg.alpha = 0;
        }
        else
        {
            cg.alpha = 1;
        }
        icn.sprite = flags[flagID];
    }
}
