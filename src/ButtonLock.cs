/*
 * Lock marker in the level list: Init names it by lock index and fills the experience and clover
 * price texts from translations, and Click opens the locked-pack popup with the experience price.
 */
using UnityEngine;

using UnityEngine.UI;

public class ButtonLock : MonoBehaviour
{
    public int lockPos = 10;
    public int cloverPrice;
    public int expPrice;
    public Text expRequired;
    public Text cloversRequired;

    void Start()
    {
    }

    void Update()
    {
    }

    public void Init()
    {
        // Integer division, e.g. lockPos 20 with lockerPos 10 gives Locker002.
        name = "Locker" + (lockPos / LevelSelector.lockerPos).ToString("D3");

        expRequired.text = TextManager.translate["expRequired"].Replace("%1s", expPrice.ToString());
        cloversRequired.text = TextManager.translate["unlockWith"].Replace("%1s", cloverPrice.ToString()).Replace(" %2s", string.Empty).ToUpper();
    }

    // button function
    public void Click()
    {
        LevelSelector.Instance.ShowPopupPackLocked(expPrice);
    }
}
