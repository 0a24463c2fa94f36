using UnityEngine;

/// <summary>
/// The home screen: each launch gives the daily reward its chance, then is counted.
/// </summary>
public class Home : MonoBehaviour
{
    public static Home Instance;

    public Ask4Rate ask4rate;
    public GameObject go_dailyreward;
    public DailyReward dailyReward;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        dailyReward.InitDailyReward();
        Prefs.Instance.pref_nbLaunch.val++;
    }
}
