// Stand-in for NGUI's tweens: a tween reaches its end value at once, then runs onFinished.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public enum Style { Once, Loop, PingPong }

    public Style style = Style.Once;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    public void Play()
    {
        PlayForward();
    }

    public void PlayForward()
    {
        SetValue(true);
        EventDelegate.Execute(onFinished);
    }

    public void PlayReverse()
    {
        SetValue(false);
        EventDelegate.Execute(onFinished);
    }

    /// <summary>
    /// Sets the end value: to when forward, from when reversed.
    /// </summary>
    protected abstract void SetValue(bool forward);
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void SetValue(bool forward)
    {
        transform.localPosition = forward ? to : from;
    }
}

public class TweenRotation : UITweener
{
    public Vector3 from;
    public Vector3 to;

    /// <summary>
    /// The stand-in's Transform has no rotation: nothing is drawn.
    /// </summary>
    protected override void SetValue(bool forward)
    {
    }
}

public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    protected override void SetValue(bool forward)
    {
        GetComponent<UIWidget>().alpha = forward ? to : from;
    }
}
