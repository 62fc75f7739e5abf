// Stand-in for NGUI 3.x (as modified by this game): the tweeners (UITweener, TweenAlpha, TweenColor,
// TweenPosition, TweenRotation, TweenScale) and TypewriterEffect. They run on the engine's frame
// clock in Update and run onFinished when they end.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Moves a factor from 0 to 1 (forward) or 1 to 0 (reverse) over duration seconds, after delay, and
/// lets the subclass apply it. Once: stops and runs onFinished at the end; PingPong: turns forever.
/// </summary>
public abstract class UITweener : MonoBehaviour
{
    public enum Style { Once, PingPong }

    public Style style = Style.Once;
    public float duration = 1f, delay;
    public List<EventDelegate> onFinished = new List<EventDelegate>();
    /// <summary>Kept as set: this game gives no callWhenFinished method name, so nothing is sent to it.</summary>
    public GameObject eventReceiver;
    float mFactor, mWait;
    int mDir = 1;
    bool mStarted;

    internal int direction { get { return mDir; } }

    void Update()
    {
        float dt = Time.deltaTime;
        if (!mStarted) { mStarted = true; mWait = delay; }
        if (mWait > 0f) { mWait -= dt; return; }
        mFactor += mDir * (duration > 0f ? dt / duration : 1f);
        if (style == Style.PingPong && (mFactor > 1f || mFactor < 0f))
        {
            mFactor = mFactor > 1f ? 2f - mFactor : -mFactor;
            mDir = -mDir;
        }
        mFactor = Mathf.Clamp01(mFactor);
        OnUpdate(mFactor);
        if (style == Style.Once && (mDir > 0 ? mFactor >= 1f : mFactor <= 0f))
        {
            enabled = false;
            Finish();
        }
    }

    // Handlers added while the list runs wait for the next finish; one-shot ones are dropped.
    void Finish()
    {
        List<EventDelegate> ran = onFinished;
        onFinished = new List<EventDelegate>();
        EventDelegate.Execute(ran);
        foreach (EventDelegate d in onFinished) if (!ran.Contains(d)) ran.Add(d);
        onFinished = ran;
    }

    protected abstract void OnUpdate(float factor);

    internal void Play(bool forward)
    {
        mDir = forward ? 1 : -1;
        enabled = true;
    }
    // Plays the other way, or forward from the start / reverse from the end.
    internal void Toggle() { Play(mFactor <= 0f || (mFactor < 1f && mDir < 0)); }

    public void PlayForward() { Play(true); }
    public void PlayReverse() { Play(false); }

    /// <summary>Back to the start of the current direction (its delay too), applied at once.</summary>
    public void ResetToBeginning()
    {
        mStarted = false;
        mFactor = mDir < 0 ? 1f : 0f;
        OnUpdate(mFactor);
    }

    public void SetOnFinished(EventDelegate.Callback del) { EventDelegate.Set(onFinished, new EventDelegate(del)); }
    public void SetOnFinished(EventDelegate del) { EventDelegate.Set(onFinished, del); }
    public void AddOnFinished(EventDelegate.Callback del) { EventDelegate.Add(onFinished, new EventDelegate(del)); }
    public void AddOnFinished(EventDelegate del) { EventDelegate.Add(onFinished, del); }

    /// <summary>The object's tweener of type T (added when missing), started forward from the beginning.</summary>
    protected static T Begin<T>(GameObject go, float duration) where T : UITweener
    {
        T tw = go.GetComponent<T>();
        if (tw == null) tw = go.AddComponent<T>();
        tw.mStarted = false;
        tw.mFactor = 0f;
        tw.mDir = 1;
        tw.duration = duration;
        tw.style = Style.Once;
        tw.enabled = true;
        return tw;
    }
}

/// <summary>Fades the alpha of the object's widget or panel.</summary>
public class TweenAlpha : UITweener
{
    public float from = 1f, to = 1f;
    UIRect mRect;

    public float value
    {
        get { return Rect != null ? Rect.alpha : 1f; }
        set { if (Rect != null) Rect.alpha = value; }
    }
    UIRect Rect
    {
        get
        {
            if (mRect == null) mRect = GetComponent<UIRect>();
            if (mRect == null) mRect = GetComponent<UIWidget>();
            return mRect;
        }
    }

    protected override void OnUpdate(float f) { value = from + (to - from) * f; }

    public static TweenAlpha Begin(GameObject go, float duration, float alpha)
    {
        TweenAlpha tw = Begin<TweenAlpha>(go, duration);
        tw.from = tw.value;
        tw.to = alpha;
        return tw;
    }
    public static TweenAlpha Begin(GameObject go, float duration, float from, float to)
    {
        TweenAlpha tw = Begin<TweenAlpha>(go, duration);
        tw.from = from;
        tw.to = to;
        tw.value = from;
        return tw;
    }
}

/// <summary>Changes the colour of the object's widget.</summary>
public class TweenColor : UITweener
{
    Color from = Color.white;
    public Color to = Color.white;

    UIWidget Widget { get { return GetComponent<UIWidget>(); } }

    protected override void OnUpdate(float f)
    {
        if (Widget != null)
            Widget.color = new Color(from.r + (to.r - from.r) * f, from.g + (to.g - from.g) * f, from.b + (to.b - from.b) * f, from.a + (to.a - from.a) * f);
    }

    public static TweenColor Begin(GameObject go, float duration, Color color)
    {
        TweenColor tw = Begin<TweenColor>(go, duration);
        tw.from = tw.Widget != null ? tw.Widget.color : Color.white;
        tw.to = color;
        return tw;
    }
}

/// <summary>Moves the object's local position.</summary>
public class TweenPosition : UITweener
{
    public Vector3 from, to;

    protected override void OnUpdate(float f) { transform.localPosition = from + (to - from) * f; }

    public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
    {
        TweenPosition tw = Begin<TweenPosition>(go, duration);
        tw.from = go.transform.localPosition;
        tw.to = pos;
        return tw;
    }
}

/// <summary>The game never gives this tweener angles, so it has no rotation to apply.</summary>
public class TweenRotation : UITweener
{
    protected override void OnUpdate(float f) { }
}

/// <summary>Scales the object's local scale.</summary>
public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one, to = Vector3.one;

    protected override void OnUpdate(float f) { transform.localScale = from + (to - from) * f; }

    public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
    {
        return Begin(go, duration, go.transform.localScale, scale);
    }
    public static TweenScale Begin(GameObject go, float duration, Vector3 from, Vector3 to)
    {
        TweenScale tw = Begin<TweenScale>(go, duration);
        tw.from = from;
        tw.to = to;
        go.transform.localScale = from;
        return tw;
    }
}

/// <summary>
/// Types the text of the label on its object, charsPerSecond characters a second (colour tags such as
/// [ff0000] and [-] appear whole), then runs onFinished. It takes the label's text when it starts and
/// again after ResetToBeginning.
/// </summary>
public class TypewriterEffect : MonoBehaviour
{
    public int charsPerSecond = 20;
    public List<EventDelegate> onFinished = new List<EventDelegate>();
    UILabel mLabel;
    string mFull;
    int mShown;
    float mBudget;
    bool mReset = true, mActive;

    public void ResetToBeginning() { mReset = true; }

    void Update()
    {
        if (mLabel == null) mLabel = GetComponent<UILabel>();
        if (mLabel == null) return;
        if (mReset)
        {
            mReset = false;
            mFull = mLabel.text;
            mShown = 0;
            mBudget = 0f;
            mActive = true;
        }
        if (!mActive) return;
        mBudget += Time.deltaTime * Mathf.Max(1, charsPerSecond);
        while (mShown < mFull.Length)
        {
            int close = mFull[mShown] == '[' ? mFull.IndexOf(']', mShown) : -1;
            if (close > mShown && close - mShown <= 9) { mShown = close + 1; continue; }
            if (mBudget < 1f) break;
            mBudget -= 1f;
            mShown++;
        }
        mLabel.text = mFull.Substring(0, mShown);
        if (mShown < mFull.Length) return;
        mActive = false;
        EventDelegate.Execute(onFinished);
    }
}
