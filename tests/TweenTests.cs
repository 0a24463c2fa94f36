/*
 * Drives each UI tween on a single object through frames of 0.1 s. The first test checks that
 * seven tweens wait out their delay, reach their targets and each call OnFinish once. The second
 * checks Loop and Pong repetition, including firstLoopDelay.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TweenTests : SceneTest
{
    [Fact]
    public void TweensGoFromToAfterTheirDelayAndFinish()
    {
        GameObject go = Child("Tweened");
        Image img = go.AddComponent<Image>();
        CanvasGroup group = go.AddComponent<CanvasGroup>();
        RectTransform rt = go.GetComponent<RectTransform>();
        UITweenColor color = go.AddComponent<UITweenColor>();
        UITweenFill fill = go.AddComponent<UITweenFill>();
        UITweenAlpha alpha = go.AddComponent<UITweenAlpha>();
        Tween[] tweens = { go.AddComponent<UITweenPosition>(), go.AddComponent<UITweenSize>(), go.AddComponent<UITweenScale>(), go.AddComponent<UITweenRotation>() };
        int finished = 0;
        color.from = red;
        color.to = blue;
        // Only colour gets a from value; the test expects fill and alpha to run from 0 to 1, and
        // the four transform tweens target (10, 20, -90).
        color.OnFinish = fill.OnFinish = alpha.OnFinish = () => finished++;
        color.delay = fill.delay = alpha.delay = 0.5f;
        foreach (Tween t in tweens)
        {
            t.to = new Vector3(10, 20, -90);
            t.delay = 0.5f;
            t.OnFinish = () => finished++;
        }
        Play();
        color.Play();
        fill.Play();
        alpha.Play();
        foreach (Tween t in tweens) t.Play();
        // At 0.3 s every tween is still inside its 0.5 s delay, yet it already shows its start
        // value: red, zero fill, zero alpha and zero scale.
        Frames(3);
        Assert.Equal(red, img.color);
        Assert.Equal(0, img.fillAmount);
        Assert.Equal(0, group.alpha);
        Assert.Equal(Vector3.zero, rt.localScale);
        Frames(20);
        Assert.Equal(7, finished);
        Assert.Equal(blue, img.color);
        Assert.Equal(1, img.fillAmount);
        Assert.Equal(1, group.alpha);
        Assert.Equal(new Vector2(10, 20), rt.anchoredPosition);
        Assert.Equal(new Vector2(10, 20), rt.sizeDelta);
        Assert.Equal(new Vector3(10, 20, -90), rt.localScale);
        // A z of -90 reads back as 270 because euler angles are reported in the range 0 to 360.
        Assert.Equal(new Vector3(10, 20, 270), rt.localRotation.eulerAngles);
    }

    [Fact]
    public void LoopRestartsAfterItsFirstDelayAndPongReverses()
    {
        GameObject go = Child("Tweened");
        go.AddComponent<Image>();
        UITweenColor loop = go.AddComponent<UITweenColor>();
        loop.time = 0.5f;
        loop.firstLoopDelay = 1;
        loop.effect = UITweenColor.Effect.Loop;
        UITweenScale pong = go.AddComponent<UITweenScale>();
        pong.from = Vector3.one;
        pong.to = new Vector3(3, 3, 3);
        pong.time = 0.5f;
        pong.effect = Tween.Effect.Pong;
        int loops = 0;
        loop.OnFinish = () => loops++;
        Play();
        loop.Play();
        pong.Play();
        // Pong rises to 3 in 0.5 s. Two frames back gives 3 - 2 × 0.2 / 0.5 = 2.2, and three more
        // frames reach 1, with the tween still playing.
        Frames(5);
        Assert.Equal(3, go.transform.localScale.x);
        Frames(2);
        Assert.Equal(2.2f, go.transform.localScale.x, 3);
        Frames(3);
        Assert.Equal(1, go.transform.localScale.x);
        Assert.True(pong.isPlaying);
        // First pass waits 1 s then runs 0.5 s; the next ones run back to back.
        Frames(18);
        // The 28 frames since loop.Play make 2.8 s, so passes end at 1.5, 2.0 and 2.5 s, which
        // gives three.
        Assert.Equal(3, loops);
        Assert.True(loop.isPlaying);
    }
}
