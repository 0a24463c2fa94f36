/*
 * Plays a press effect on UI buttons using a pool of bubble images, which are the direct children
 * of this object. ButtonChangeChilds calls Click with the pressed button and its colour entry.
 * Click takes a free bubble, samples a base colour and starts StartAnim, which moves the bubble
 * under the button at the touch point and grows and tints it over timeAnim seconds. Reset then
 * puts the bubble back here at zero scale, which frees it, and rebuilds it from a living bubble if
 * it was destroyed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ButtonBubble : MonoBehaviour
{

    /// <summary>
    /// Parallel lists: index i of rects and imgs always refers to the same bubble, because Awake
    /// adds them together and Reset replaces them together.
    /// </summary>
    private List<RectTransform> rects = new List<RectTransform>();
    private List<Image> imgs = new List<Image>();

    public Vector3 scaleFrom;
    public Vector3 scaleTo;
    public AnimationCurve curveScale = AnimationCurve.Linear(0, 0, 1, 1);

    public Color colorFrom;
    public Color colorTo;
    public float alphaFrom;
    public float alphaTo = 0.5f;
    public AnimationCurve curveColor = AnimationCurve.Linear(0, 0, 1, 1);

    public float timeAnim;

    private Color targetImageColor;

    void Awake()
    {
        foreach (Transform child in transform)
        {
            rects.Add(child.GetComponent<RectTransform>());
            imgs.Add(child.GetComponent<Image>());
        }

        for (int i = 0; i < rects.Count; i++)
        {
            Reset(i);
        }
    }

    public void Click(Transform target, ElementsChildColors targetColor, int touchID)
    {
        int id = -1;
        for (int i = 0; i < rects.Count; i++)
        {
            // A bubble is free when its scale is exactly zero, the state Reset leaves it in; if no
            // bubble is free, the press shows no bubble.
            if (rects[i] != null && rects[i].localScale == Vector3.zero)
            {
                id = i;
                break;
            }
        }

        if (id == -1)
        {
            return;
        }

        // For a white, affected graphic, the tint comes from the centre pixel of its sprite
        // texture, e.g. a 128x64 texture is sampled at (64, 32); otherwise the graphic's colour is
        // used, or the outline colour when there is no graphic.
        if (targetColor.NormalColor == Color.white && targetColor.Affected && targetColor.GElement != null)
        {
            Texture2D targetTexture = targetColor.GElement.GetComponent<Image>().sprite.texture;
            targetImageColor = targetTexture.GetPixel(targetTexture.width / 2, targetTexture.height / 2);
        }
        else
        {
            targetImageColor = targetColor.GElement != null ? targetColor.GElement.color : targetColor.OElement.effectColor;
        }


        // The colour above is stored even when there is no touch; with zero touches the caller's
        // touchID is -1, so returning here keeps Input.touches from being indexed with it.
        if (Input.touchCount == 0)
        {
            return;
        }

        Vector2 posStart = Camera.main.ScreenToWorldPoint(Input.touches[touchID].position);

        StartCoroutine(StartAnim(id, target, posStart));
    }

    private IEnumerator StartAnim(int id, Transform target, Vector2 pos)
    {
        // Local copy, so a later Click that overwrites the field does not retint a bubble that is
        // already animating.
        Color targetImageColor = this.targetImageColor;
        if (target.FindChild("mask") != null)
        {
            rects[id].SetParent(target.FindChild("mask"));
        }
        else
        {
            rects[id].SetParent(target);
        }
        rects[id].position = pos;

        float lerp = 0;

        // With stretched anchors sizeDelta.x can be zero or negative, so the width is rebuilt from
        // the parent, e.g. a parent of 300 with a sizeDelta of -20 gives 280.
        float targetSize = target.GetComponent<RectTransform>().sizeDelta.x;
        if (targetSize <= 0)
        {
            RectTransform targetRect = target.GetComponent<RectTransform>();
            targetSize = targetRect.parent.GetComponent<RectTransform>().sizeDelta.x + targetRect.sizeDelta.x;
        }

        // Target width over half the bubble width: a 200-wide button and a 100-wide bubble give
        // 200 / 50 = 4, so the bubble ends at four times scaleTo.
        float scaleRatio = targetSize / (rects[id].sizeDelta.x - ((50 * rects[id].sizeDelta.x) / 100));



        // A target destroyed meanwhile takes the bubble with it.
        while (lerp < 1 && rects[id] != null)
        {
            lerp += (1f / timeAnim) * Time.deltaTime;
            lerp = Mathf.Clamp01(lerp);

            // The start colour is the sampled colour at half brightness and the end colour is at
            // three quarters, with alpha kept, e.g. red 0.8 runs from 0.4 to 0.6.
            colorFrom = new Color(targetImageColor.r - ((50 * targetImageColor.r) / 100), targetImageColor.g - ((50 * targetImageColor.g) / 100), targetImageColor.b - ((50 * targetImageColor.b) / 100), targetImageColor.a);
            colorTo = new Color(targetImageColor.r - ((25 * targetImageColor.r) / 100), targetImageColor.g - ((25 * targetImageColor.g) / 100), targetImageColor.b - ((25 * targetImageColor.b) / 100), targetImageColor.a);
            

            rects[id].localScale = scaleFrom + ((scaleTo * scaleRatio) - scaleFrom) * curveScale.Evaluate(lerp);
            imgs[id].color = new Color(colorFrom.r + (colorTo.r - colorFrom.r) * curveScale.Evaluate(lerp),
                                       colorFrom.g + (colorTo.g - colorFrom.g) * curveScale.Evaluate(lerp),
                                       colorFrom.b + (colorTo.b - colorFrom.b) * curveScale.Evaluate(lerp),
                                       alphaFrom + (alphaTo - alphaFrom) * curveColor.Evaluate(lerp));
            yield return 0;
        }

        Reset(id);

    }

    private void Reset(int id)
    {
        // A null slot means the bubble was destroyed with its target; if no slot holds a living
        // bubble, there is nothing to copy and the slot stays empty.
        if (rects[id] == null)
        {
            // A copy of a living bubble takes the lost one's place.
            RectTransform living = rects.Find(r => r != null);
            if (living == null)
            {
                return;
            }
            rects[id] = Instantiate(living, transform);
            imgs[id] = rects[id].GetComponent<Image>();
        }
        if (rects[id].parent != transform)
        {
            rects[id].SetParent(transform);
        }
        rects[id].position = Vector3.zero;
        imgs[id].color = new Color(colorFrom.r, colorFrom.g, colorFrom.b, 0);
        rects[id].localScale = Vector3.zero;
    }
}
