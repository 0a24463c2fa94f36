using UnityEngine;

/// <summary>
/// The popup that asks for a rating, once the player has launched the game a few times.
/// </summary>
public class Ask4Rate : MonoBehaviour
{
    public GameObject popup;
    public int launchesBeforeAsking = 3;

    /// <summary>
    /// countLaunches false asks whatever the number of launches.
    /// </summary>
    public bool NeedToShow(bool countLaunches)
    {
        if (popup.activeSelf)
        {
            return false;
        }
        return !countLaunches || Prefs.Instance.pref_nbLaunch.val >= launchesBeforeAsking;
    }

    public void ShowPopup()
    {
        popup.SetActive(true);
    }
}
