using UnityEngine;

/// <summary>
/// A clover that flies when won; Reset puts it back where Init found it.
/// </summary>
public class CloverFX : MonoBehaviour
{
    private Vector3 restPosition;
    private Vector3 restScale;

    public void Init()
    {
        restPosition = transform.localPosition;
        restScale = transform.localScale;
    }

    public void Reset()
    {
        transform.localPosition = restPosition;
        transform.localScale = restScale;
    }
}
