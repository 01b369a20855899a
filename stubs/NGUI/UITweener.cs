// Stand-in for NGUI's tweens (UITweener, TweenPosition, TweenScale): while enabled, a tween moves
// its factor over duration seconds of simulated time in Update, applies it, and when it reaches
// its end disables itself and calls its onFinished handlers.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public float duration = 1.0f;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    private float _factor;
    private bool _forward = true;

    /// <summary>
    /// How far the tween is, 0 (from) to 1 (to).
    /// </summary>
    public float tweenFactor
    {
        get { return _factor; }
        set { _factor = Mathf.Clamp01(value); OnUpdate(_factor); }
    }

    public void PlayForward()
    {
        Play(true);
    }

    public void PlayReverse()
    {
        Play(false);
    }

    /// <summary>
    /// Plays towards 'to' (forward) or back towards 'from' from where the tween is.
    /// </summary>
    public void Play(bool forward)
    {
        _forward = forward;
        enabled = true;
    }

    /// <summary>
    /// Puts the tween back at the start of its current direction.
    /// </summary>
    public void ResetToBeginning()
    {
        tweenFactor = _forward ? 0.0f : 1.0f;
    }

    private void Update()
    {
        float step = duration > 0.0f ? Time.deltaTime / duration : 1.0f;
        tweenFactor = _factor + (_forward ? step : -step);

        if ((_forward && _factor >= 1.0f) || (_forward == false && _factor <= 0.0f))
        {
            enabled = false;
            EventDelegate.Execute(onFinished);
        }
    }

    /// <summary>
    /// Applies the value at the given factor.
    /// </summary>
    protected abstract void OnUpdate(float inFactor);
}

/// <summary>
/// Moves the object's localPosition from 'from' to 'to'.
/// </summary>
public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void OnUpdate(float inFactor)
    {
        transform.localPosition = Vector3.Lerp(from, to, inFactor);
    }
}

/// <summary>
/// Scales the object's localScale from 'from' to 'to'.
/// </summary>
public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    protected override void OnUpdate(float inFactor)
    {
        transform.localScale = Vector3.Lerp(from, to, inFactor);
    }
}
