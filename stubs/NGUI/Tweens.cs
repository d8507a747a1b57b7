// Stand-in for the NGUI plug-in: tweens and UIPlayTween (only what the game scripts call)
using System.Collections.Generic;
using UnityEngine;
using AnimationOrTween;

namespace AnimationOrTween
{
    /// <summary>
    /// NGUI's Direction also has Toggle = 0, and its DisableCondition also has DisableAfterForward
    /// = 1. Neither exists here, so a UIPlayTween can only play forward or reverse, and it hides
    /// its target only after reverse.
    /// </summary>
    public enum Direction { Reverse = -1, Forward = 1 }
    public enum DisableCondition { DisableAfterReverse = -1, DoNotDisable = 0 }
}

/// <summary>Moves its value from 'from' to 'to' over 'duration' seconds of unscaled time, frame by frame, as NGUI's does.</summary>
public abstract class UITweener : MonoBehaviour
{
    public static UITweener current;

    /// <summary>
    /// NGUI's tweener also has delay, style (loop, ping-pong) and curve settings. None exist here,
    /// so each tween plays once, at once, along a straight line.
    /// </summary>
    public float duration = 1f;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    float mDuration;
    float mAmountPerDelta = 1000f;
    float mFactor;

    float amountPerDelta
    {
        get
        {
            if (mDuration != duration)
            {
                mDuration = duration;
                mAmountPerDelta = Mathf.Abs(duration > 0f ? 1f / duration : 1000f) * Mathf.Sign(mAmountPerDelta);
            }
            return mAmountPerDelta;
        }
    }

    public Direction direction { get { return amountPerDelta < 0f ? Direction.Reverse : Direction.Forward; } }

    protected virtual void Start() { Update(); }

    void Update()
    {
        mFactor += amountPerDelta * Time.unscaledDeltaTime;
        if (duration == 0f || mFactor > 1f || mFactor < 0f)
        {
            mFactor = Mathf.Clamp01(mFactor);
            Sample(mFactor, true);
            enabled = false;
            if (current == null)
            {
                current = this;
                List<EventDelegate> list = onFinished;
                onFinished = new List<EventDelegate>();
                EventDelegate.Execute(list);
                foreach (EventDelegate d in onFinished) if (!list.Contains(d)) list.Add(d);
                onFinished = list;
                current = null;
            }
        }
        else Sample(mFactor, false);
    }

    public void Sample(float factor, bool isFinished) { OnUpdate(Mathf.Clamp01(factor), isFinished); }

    public void PlayForward() { Play(true); }
    public void PlayReverse() { Play(false); }

    public void Play(bool forward)
    {
        mAmountPerDelta = Mathf.Abs(amountPerDelta);
        if (!forward) mAmountPerDelta = -mAmountPerDelta;
        enabled = true;
        Update();
    }

    /// <summary>Back to the start of the current direction (from, or to when reversed); the next play starts over.</summary>
    public void ResetToBeginning()
    {
        mFactor = amountPerDelta < 0f ? 1f : 0f;
        Sample(mFactor, false);
    }

    public void Toggle()
    {
        if (mFactor > 0f) mAmountPerDelta = -amountPerDelta;
        else mAmountPerDelta = Mathf.Abs(amountPerDelta);
        enabled = true;
    }

    protected abstract void OnUpdate(float factor, bool isFinished);
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void OnUpdate(float factor, bool isFinished) { transform.localPosition = from * (1f - factor) + to * factor; }

    /// <summary>Back to 'from' and enabled: the tween plays forward again from its start.</summary>
    public void ResetEnableBegin() { if (direction == Direction.Reverse) Toggle(); ResetToBeginning(); enabled = true; }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    protected override void OnUpdate(float factor, bool isFinished) { transform.localScale = from * (1f - factor) + to * factor; }
}

/// <summary>Fades the UIWidget or UIPanel on its object (else the first one below it).</summary>
public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        UIRect rect = GetComponent<UIRect>();
        if (rect == null) rect = GetComponentInChildren<UIRect>();
        if (rect != null) rect.alpha = Mathf.Lerp(from, to, factor);
    }
}

/// <summary>Plays every tween on tweenTarget, or on its own object when tweenTarget is null.</summary>
public class UIPlayTween : MonoBehaviour
{
    public GameObject tweenTarget;
    public Direction playDirection = Direction.Forward;
    public DisableCondition disableWhenFinished = DisableCondition.DoNotDisable;

    UITweener[] mTweens;
    GameObject mTarget;

    void OnClick() { if (enabled) Play(true); }

    void Update()
    {
        if (disableWhenFinished == DisableCondition.DoNotDisable || mTweens == null) return;
        bool properDirection = true;
        foreach (UITweener tw in mTweens)
        {
            if (tw.enabled) return;
            if ((int)tw.direction != (int)disableWhenFinished) properDirection = false;
        }
        if (properDirection) mTarget.SetActive(false);
        mTweens = null;
    }

    public void Play(bool forward)
    {
        GameObject go = tweenTarget == null ? gameObject : tweenTarget;
        if (!go.activeInHierarchy) return;
        mTarget = go;
        mTweens = go.GetComponents<UITweener>();
        if (playDirection == Direction.Reverse) forward = !forward;
        foreach (UITweener tw in mTweens) tw.Play(forward);
    }
}
