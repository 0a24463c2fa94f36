using UnityEngine;

/// <summary>
/// inAnim is true while a panel animates; buttons and counters wait for it.
/// </summary>
public class UI : MonoBehaviour
{
    public bool inAnim;
}
