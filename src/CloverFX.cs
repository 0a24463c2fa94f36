using UnityEngine;

/// <summary>
/// A clover whose resting place Init keeps; Reset puts it back there.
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
