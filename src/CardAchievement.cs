/*
 * Component whose Start, Update and OnChange methods all do nothing.
 */
using UnityEngine;

using UnityEngine.UI;

public class CardAchievement : MonoBehaviour
{
    void Start()
    {
    }

    void Update()
    {
    }

    void OnChange()
    {
    }
}
