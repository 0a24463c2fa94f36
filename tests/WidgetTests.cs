/*
 * Covers the small UI helpers. Most tests build a widget under the root, wire a
 * ButtonChangeChilds, a preference or the onAmazonStore flag, and Play. They then change pointer
 * state, preferences or the flag and read colours, sprites and transforms back. The
 * preference-bound widgets are expected to react as soon as a value changes, without waiting for a
 * frame.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class WidgetTests : SceneTest
{
    [Fact]
    public void ButtonRecoloursByStateAndPointer()
    {
        Image img = Add<Image>("Button");
        AdvancedButton adv = img.gameObject.AddComponent<AdvancedButton>();
        ElementsChildColors e = Colors(img).elements[0];
        ButtonChangeChilds colors = img.GetComponent<ButtonChangeChilds>();
        e.NormalSprite = new Sprite();
        e.PressedSprite = new Sprite();
        e.DisabledSprite = new Sprite();
        Play();
        // After waking, the image shows the element's normal sprite. Pointer enter gives
        // highlighted blue, pointer down gives pressed red and the pressed sprite, and pointer up
        // returns to white.
        Assert.Same(e.NormalSprite, img.sprite);
        colors.OnPointerEnter(null);
        Assert.Equal(blue, img.color);
        colors.OnPointerDown(null);
        Assert.Equal(red, img.color);
        Assert.Same(e.PressedSprite, img.sprite);
        colors.OnPointerUp(null);
        Assert.Equal(Color.white, img.color);
        // Disabling the AdvancedButton is picked up on the next frame, giving grey and the
        // disabled sprite. With stayActif set, re-enabling shows pressed red instead of the normal
        // colour.
        adv.interactable = false;
        Frames(1);
        Assert.Equal(grey, img.color);
        Assert.Same(e.DisabledSprite, img.sprite);
        colors.stayActif = true;
        adv.interactable = true;
        Frames(1);
        Assert.Equal(red, img.color);
    }

    [Fact]
    public void ColliderKeepsTheButtonOffUntilTheMouseIsHeldOverIt()
    {
        Image img = Add<Image>("Button");
        AdvancedButton adv = img.gameObject.AddComponent<AdvancedButton>();
        img.gameObject.AddComponent<Collider2D>();
        ButtonChangeChilds colors = Colors(img);
        Play();
        // With a Collider2D present, the AdvancedButton starts disabled and a press does not
        // recolour it.
        Assert.False(adv.enabled);
        colors.OnPointerDown(null);
        Assert.Equal(Color.white, img.color);
        img.gameObject.SendMessage("OnMouseOver");
        Assert.False(adv.enabled);
        // OnMouseOver enables the button only while mouse button 0 is held, and then shows pressed
        // red. OnMouseExit disables it again and returns it to white.
        Input.mouseButtonsHeld[0] = true;
        img.gameObject.SendMessage("OnMouseOver");
        Assert.True(adv.enabled);
        Assert.Equal(red, img.color);
        img.gameObject.SendMessage("OnMouseExit");
        Assert.False(adv.enabled);
        Assert.Equal(Color.white, img.color);
    }

    [Fact]
    public void PressBubbleTakesTheButtonColourGrowsAndReturnsToItsPool()
    {
        ButtonBubble pool = Add<ButtonBubble>("Bubbles");
        pool.scaleTo = Vector3.one;
        pool.timeAnim = 0.5f;
        Image bubble = Add<Image>("Bubble", pool.gameObject);
        bubble.rectTransform.sizeDelta = new Vector2(100, 100);
        Add<Image>("Bubble2", pool.gameObject);
        Image img = Add<Image>("Button");
        img.rectTransform.sizeDelta = new Vector2(200, 60);
        img.gameObject.AddComponent<AdvancedButton>();
        ButtonChangeChilds colors = Colors(img);
        colors.needBubble = true;
        colors.elements[0].NormalColor = green;
        // The bubble is placed at the first touch's position.
        Input.touches = new[] { new Touch { position = new Vector2(10, 20) } };
        Play();
        colors.OnPointerDown(null);
        Assert.Same(img.transform, bubble.transform.parent);
        Assert.Equal(new Vector3(10, 20, 0), bubble.transform.position);
        // A fifth of the way: red from half to three quarters of the pressed red, scale toward
        // 4 (200 wide over half of 100).
        Assert.Equal(0.55f, bubble.color.r, 3);
        Assert.Equal(0.8f, bubble.transform.localScale.x, 3);
        // Five frames make up the 0.5 s timeAnim, so the bubble returns to the pool with zero
        // scale.
        Frames(5);
        Assert.Same(pool.transform, bubble.transform.parent);
        Assert.Equal(Vector3.zero, bubble.transform.localScale);

        // A button destroyed mid-bubble takes its bubble along; the pool gets a copy back.
        colors.OnPointerDown(null);
        Object.Destroy(img.gameObject);
        Frames(1);
        Transform[] bubbles = pool.transform.Cast<Transform>().ToArray();
        // Two bubbles remain, Bubble2 and the copy, both at zero scale.
        Assert.Equal(2, bubbles.Length);
        Assert.All(bubbles, b => Assert.True(b != null && b.localScale == Vector3.zero));
    }

    [Fact]
    public void FlagFollowsTheLanguageAndHidesForChinese()
    {
        ChangeFlag flag = Add<ChangeFlag>("Flag");
        flag.icn = flag.gameObject.AddComponent<Image>();
        flag.cg = flag.gameObject.AddComponent<CanvasGroup>();
        flag.flags = Enumerable.Range(0, 16).Select(i => new Sprite()).ToArray();
        Play();
        Assert.Same(flag.flags[(int)Lang.English], flag.icn.sprite);
        // Chinese hides the flag with alpha 0, and another language shows that language's sprite
        // at alpha 1.
        prefs.pref_lastLangUsed.val = (int)Lang.Chinese;
        Assert.Equal(0, flag.cg.alpha);
        prefs.pref_lastLangUsed.val = (int)Lang.French;
        Assert.Same(flag.flags[(int)Lang.French], flag.icn.sprite);
        Assert.Equal(1, flag.cg.alpha);
        // Once the component is destroyed it no longer responds, so the alpha stays 1.
        Object.Destroy(flag);
        prefs.pref_lastLangUsed.val = (int)Lang.Chinese;
        Assert.Equal(1, flag.cg.alpha);
    }

    [Fact]
    public void CheckboxFollowsItsFloatPreference()
    {
        CheckBoxSwitchColor box = Add<CheckBoxSwitchColor>("Sound");
        // The checkbox reads pref_sound from prefs by its field name.
        box.preference = new ScriptFieldPlayerPreferenceFloat { script = prefs, fieldName = "pref_sound" };
        box.useColor = box.useImage = true;
        box.btnColors = Colors(Add<Image>("Bg", box.gameObject), Add<Image>("Icon", box.gameObject), Add<Image>("Matte", box.gameObject), Add<Text>("Text", box.gameObject));
        box.ON = new[] { State(green), State(green) };
        box.OFF = new[] { State(red), State(red) };
        box.img = new[] { Add<Image>("Tick", box.gameObject) };
        box.i_ON = new[] { new Sprite() };
        box.i_OFF = new[] { new Sprite() };
        Play();
        Assert.Equal(green, box.btnColors.elements[3].NormalColor);
        Assert.Same(box.i_ON[0], box.img[0].sprite);
        // Setting 0 switches the element colours and the tick sprite at once. A value of 0.5 still
        // shows the off sprite, so a partial value is not read as on.
        prefs.pref_sound.val = 0;
        Assert.Equal(red, box.btnColors.elements[2].NormalColor);
        Assert.Same(box.i_OFF[0], box.img[0].sprite);
        prefs.pref_sound.val = 0.5f;
        Assert.Same(box.i_OFF[0], box.img[0].sprite);
    }

    [Fact]
    public void CloversResetToWhereTheHolderFoundThem()
    {
        CloverFXHolder holder = Add<CloverFXHolder>("Clovers");
        CloverFX clover = Add<CloverFX>("Clover", holder.gameObject);
        clover.transform.localPosition = new Vector3(5, 6, 0);
        holder.cloversFX = new[] { clover };
        Play();
        // ResetAll restores the local position recorded before the move and resets the scale to
        // one.
        clover.transform.localPosition = new Vector3(50, 60, 0);
        clover.transform.localScale = Vector3.zero;
        holder.ResetAll();
        Assert.Equal(new Vector3(5, 6, 0), clover.transform.localPosition);
        Assert.Equal(Vector3.one, clover.transform.localScale);
    }

    [Fact]
    public void CounterShowsEachChangeOfTheObservedValue()
    {
        Text label = Add<Text>("Counter");
        IncrementAnim anim = label.gameObject.AddComponent<IncrementAnim>();
        anim.pref = new ScriptFieldIntObservable { script = prefs, fieldName = "pref_nbClovers" };
        anim.tp_curve = anim.tc_curve = AnimationCurve.Linear(0, 0, 1, 1);
        anim.tp_increment = new Vector3(0, 40, 0);
        anim.tc_increment = green;
        anim.tp_time = anim.tc_time = 0.5f;
        Play();
        prefs.pref_nbClovers.val = 5;
        // The label shows the change, not the value: 0 to 5 gives +5, then 5 to 2 gives -3.
        Frames(3);
        Assert.Equal("+5", label.text);
        // By 0.9 s the 0.5 s linear curves have ended, so the label has moved by tp_increment and
        // turned to the tc_increment green.
        Frames(6);
        Assert.Equal(new Vector2(0, 40), label.rectTransform.anchoredPosition);
        Assert.Equal(green, label.color);
        prefs.pref_nbClovers.val = 2;
        Frames(3);
        Assert.Equal("-3", label.text);
    }

    [Fact]
    public void InfiniteHintsSwapsItsObjectsAndButton()
    {
        InfiniteHints hints = Add<InfiniteHints>("Hints");
        hints.infinite = new[] { Child("Infinite", hints.gameObject) };
        hints.notInfinite = new[] { Child("Count", hints.gameObject) };
        hints.adv = hints.gameObject.AddComponent<AdvancedButton>();
        Play();
        Assert.False(hints.infinite[0].activeSelf);
        Assert.True(hints.notInfinite[0].activeSelf && hints.adv.enabled);
        // Setting the preference swaps the two object sets and disables the button without waiting
        // for a frame.
        prefs.pref_infiniteHints.val = true;
        Assert.True(hints.infinite[0].activeSelf);
        Assert.False(hints.notInfinite[0].activeSelf || hints.adv.enabled);
    }

    [Fact]
    public void PanelTimingScalesButKeepsExceptions()
    {
        TestPanAnimSpeed speed = Add<TestPanAnimSpeed>("Panels");
        speed.changeSpeed = true;
        speed.animSpeed = 2;
        Pan scaled = Add<Pan>("Scaled", speed.gameObject), kept = Add<Pan>("Kept", speed.gameObject);
        scaled.anim = new[] { new Pan.Anim { delayIn = 1, delayOut = 2, timeIn = 0.5f, timeOut = 0.25f } };
        kept.anim = new[] { new Pan.Anim { delayIn = 1 } };
        speed.exceptions.Add(kept);
        // animSpeed 2 doubles every delay and time of the panels under it, so 1, 2, 0.5 and 0.25
        // become 2, 4, 1 and 0.5. A panel in exceptions keeps its values.
        Play();
        Pan.Anim a = scaled.anim[0];
        Assert.Equal(new[] { 2f, 4f, 1f, 0.5f }, new[] { a.delayIn, a.delayOut, a.timeIn, a.timeOut });
        Assert.Equal(1, kept.anim[0].delayIn);
    }

    [Fact]
    public void AmazonLayoutChangesOnlyOnAmazon()
    {
        Play();
        (CheckAmazon check, GameObject listed, RectTransform rect, Pan pan) Layout(string name)
        {
            // Each call builds a hidden side with one object to disable, a box to move and a Pan
            // whose second anim targets that box. It then shows the side, so CheckAmazon runs with
            // the store flag as it is at that moment.
            GameObject side = Child(name, null, false);
            CheckAmazon check = side.AddComponent<CheckAmazon>();
            GameObject listed = Child("Rate", side);
            RectTransform rect = Child("Box", side).GetComponent<RectTransform>();
            rect.sizeDelta = new Vector2(100, 50);
            Pan pan = Add<Pan>("Pan", side);
            pan.gameObject.SetActive(false);
            RectTransform header = Child("Header", side).GetComponent<RectTransform>();
            header.anchoredPosition = new Vector2(0, 300);
            header.sizeDelta = new Vector2(100, 40);
            pan.anim = new[] { new Pan.Anim { target = header, mode = Pan.Transition.Top }, new Pan.Anim { target = rect } };
            check.objectsNeedToDisable.Add(listed);
            // When the flag is set, the box takes newPosition and newScale, and anim 1 of the
            // panel gets the Left transition.
            check.objectNeedToMove.Add(new UiElement { rectTransform = rect, affectPosition = true, newPosition = new Vector3(0, 30, 0), affectScale = true, newScale = new Vector3(2, 2, 1), pan = pan, panIndex = 1, affectTransition = true, newTransition = Pan.Transition.Left });
            side.SetActive(true);
            return (check, listed, rect, pan);
        }
        var google = Layout("Google");
        Assert.True(google.listed);
        Assert.Equal(Vector3.one, google.rect.localScale);
        // With the flag off nothing changes: the listed object stays, the scale stays one and the
        // transition stays None.
        Assert.Equal(Pan.Transition.None, google.pan.anim[1].mode);

        AndroidPlugin.Core.onAmazonStore = true;
        var amazon = Layout("Amazon");
        Assert.False(amazon.listed);
        Assert.Equal(new Vector3(2, 2, 1), amazon.rect.localScale);
        Assert.Equal(Pan.Transition.Left, amazon.pan.anim[1].mode);
        // Ready to show: hidden one width to the left of its new position, the header one height above.
        Assert.Equal(new Vector2(-100, 30), amazon.rect.anchoredPosition);
        // For the box, 0 - 100 of width gives -100 from its new x of 0; for the header, 300 + 40
        // of height gives 340.
        Assert.Equal(new Vector2(0, 340), amazon.pan.anim[0].target.anchoredPosition);
    }

    [Fact]
    public void AmazonSizeAndOffsetFlagsKeepTheOtherAxis()
    {
        AndroidPlugin.Core.onAmazonStore = true;
        CheckAmazon check = Add<CheckAmazon>("Layout");
        // Each row sets the only-X and only-Y flags for both size and offset: X only, Y only, then
        // both.
        bool[][] flags = { new[] { true, false }, new[] { false, true }, new[] { true, true } };
        RectTransform[] rects = flags.Select(f =>
        {
            RectTransform rect = Child("Box").GetComponent<RectTransform>();
            rect.sizeDelta = new Vector2(10, 20);
            rect.offsetMin = new Vector2(1, 2);
            rect.offsetMax = new Vector2(3, 4);
            check.objectNeedToMove.Add(new UiElement { rectTransform = rect, affectSize = true, affectOffset = true, onlySizeX = f[0], onlySizeY = f[1], onlyOffsetX = f[0], onlyOffsetY = f[1], newSize = new Vector2(100, 200), newOffsetMin = new Vector2(5, 6), newOffsetMax = new Vector2(7, 8) });
            return rect;
        }).ToArray();
        Play();
        // Each flag keeps the other axis, so X only gives size (100, 20) and offsetMin (5, 2). On
        // Y, offsetMax comes out as -8 from a new value of 8, so the test expects that axis to be
        // applied with its sign flipped.
        Assert.Equal(new[] { new Vector2(100, 20), new Vector2(10, 200), new Vector2(100, 200) }, rects.Select(r => r.sizeDelta));
        Assert.Equal(new[] { new Vector2(5, 2), new Vector2(1, 6), new Vector2(5, 6) }, rects.Select(r => r.offsetMin));
        Assert.Equal(new[] { new Vector2(7, 4), new Vector2(3, -8), new Vector2(7, -8) }, rects.Select(r => r.offsetMax));
    }
}
