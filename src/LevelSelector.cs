using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The level map: draws its level buttons and lockers on Start and holds the shop's popups.
/// </summary>
public class LevelSelector : MonoBehaviour
{
    public static LevelSelector Instance;
    /// <summary>
    /// Lockers stand every lockerPos levels; a locker's number is its lockPos divided by it.
    /// </summary>
    public static int lockerPos = 10;

    public AudioClip[] levelStateSFX;
    public InAppManager inApp;
    public NoMore textNoMore;
    public GameObject popupMoreClovers;
    public GameObject popupPackLocked;
    public Text textPackLocked;
    public ButtonLevel[] levels;
    public ButtonLock[] lockers;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        foreach (ButtonLevel level in levels)
        {
            level.setColor();
        }
        foreach (ButtonLock locker in lockers)
        {
            locker.Init();
        }
    }

    public void ShowPopupPackLocked(int exp)
    {
        textPackLocked.text = TextManager.translate["packLocked"].Replace("%1s", exp.ToString());
        popupPackLocked.SetActive(true);
    }
}
