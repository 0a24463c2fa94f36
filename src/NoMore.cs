using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Sits on pan: when pan opens, its text tells what was obtained or that purchases were restored.
/// </summary>
public class NoMore : MonoBehaviour
{
    public enum AlertType
    {
        Obtain,
        RestorePurchase
    }

    public bool alreadyShow;
    public AlertType alertType;
    public GameObject pan;
    public Text text;
    public string nb;
    public string unit;

    void OnEnable()
    {
        text.text = alertType == AlertType.Obtain ? "+" + nb + " " + unit : TextManager.translate["restored"];
        alreadyShow = true;
    }

    void OnDisable()
    {
        alreadyShow = false;
    }
}
