using UnityEngine.UI;
using UnityEngine;
#if UNITY_EDITOR
using UnityEditor;
#endif
/// <summary>
/// Animation UIs.
/// </summary>
[System.Serializable]
public class UiElement
{
    public string name;
    public Pan pan;
    public int panIndex;

    //transition
    public bool affectTransition;
    public Pan.Transition newTransition;

    // position, size and anchor
    public RectTransform rectTransform;

    public bool affectPosition;
    public Vector3 newPosition;

    public bool affectSize;
    public bool onlySizeX;
    public bool onlySizeY;
    public Vector2 newSize;

    public bool affectOffset;
    public bool onlyOffsetX;
    public bool onlyOffsetY;
    public Vector2 newOffsetMin;
    public Vector2 newOffsetMax;

    public bool affectAnchor;
    public Vector2 newAnchorMin;
    public Vector2 newAnchorMax;

    public bool affectPivot;
    public Vector2 newPivot;

    public bool affectRotation;
    public Quaternion newRotation;

    public bool affectScale;
    public Vector3 newScale;
}
