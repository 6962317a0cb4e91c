// Working replacement for NGUI's tweens (UITweener, TweenPosition/Scale/Alpha/Rotation), EventDelegate and SpringPanel.
using System.Collections.Generic;
using UnityEngine;

public class EventDelegate
{
    public delegate void Callback();

    Callback mCallback;

    public EventDelegate(Callback call)
    {
        mCallback = call;
    }

    public static EventDelegate Add(List<EventDelegate> list, Callback callback)
    {
        if (list == null)
        {
            return null;
        }
        foreach (EventDelegate d in list)
        {
            if (d.mCallback == callback)
            {
                return d;
            }
        }
        EventDelegate ed = new EventDelegate(callback);
        list.Add(ed);
        return ed;
    }

    public static void Set(List<EventDelegate> list, Callback callback)
    {
        if (list != null)
        {
            list.Clear();
            Add(list, callback);
        }
    }

    public static void Execute(List<EventDelegate> list)
    {
        if (list == null)
        {
            return;
        }
        foreach (EventDelegate d in list.ToArray())
        {
            object target = d.mCallback == null ? null : d.mCallback.Target;
            if (d.mCallback != null && !(target is Object && (Object)target == null))
            {
                d.mCallback();
            }
        }
    }
}

public abstract class UITweener : MonoBehaviour
{
    public enum Method { Linear, EaseIn, EaseOut, EaseInOut }
    public enum Style { Once, Loop, PingPong }

    public static UITweener current;

    public Method method;
    public Style style;
    public bool ignoreTimeScale = true;
    public float delay;
    public float duration = 1f;
    public List<EventDelegate> onFinished = new List<EventDelegate>();
    public GameObject eventReceiver;
    public string callWhenFinished;

    bool mStarted;
    float mStartTime;
    float mFactor;
    float mDir = 1f;

    // Enabling a tween that has played to its end starts it again from the beginning.
    protected virtual void OnEnable()
    {
        if (style == Style.Once && (mDir > 0f ? mFactor >= 1f : mFactor <= 0f))
        {
            mFactor = mDir > 0f ? 0f : 1f;
        }
    }

    protected virtual void OnDisable()
    {
        mStarted = false;
    }

    protected virtual void Update()
    {
        float now = ignoreTimeScale ? Time.realtimeSinceStartup : Time.time;
        if (!mStarted)
        {
            mStarted = true;
            mStartTime = now + delay;
        }
        if (now < mStartTime)
        {
            return;
        }
        mFactor += duration > 0f ? mDir * (ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime) / duration : mDir;
        if (style == Style.Loop && (mFactor > 1f || mFactor < 0f))
        {
            mFactor -= Mathf.Floor(mFactor);
        }
        else if (style == Style.PingPong && (mFactor > 1f || mFactor < 0f))
        {
            mFactor = mFactor > 1f ? 2f - mFactor : -mFactor;
            mDir = -mDir;
        }
        bool done = style == Style.Once && (mDir > 0f ? mFactor >= 1f : mFactor <= 0f);
        mFactor = Mathf.Clamp01(mFactor);
        OnUpdate(Ease(mFactor));
        if (done)
        {
            enabled = false;
            UITweener before = current;
            current = this;
            EventDelegate.Execute(onFinished);
            if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
            {
                eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
            }
            current = before;
        }
    }

    float Ease(float f)
    {
        switch (method)
        {
            case Method.EaseIn: return 1f - Mathf.Cos(f * Mathf.PI * 0.5f);
            case Method.EaseOut: return Mathf.Sin(f * Mathf.PI * 0.5f);
            // A half cosine here, whereas NGUI eases in-out with f − sin(2πf)/2π; both run from 0
            // to 1, but at f = 0.25 this gives about 0.146 and NGUI about 0.091.
            case Method.EaseInOut: return 0.5f - 0.5f * Mathf.Cos(f * Mathf.PI);
        }
        return f;
    }

    protected abstract void OnUpdate(float factor);

    public void PlayForward()
    {
        mDir = 1f;
        // NGUI's PlayForward also runs one Update at once, so the tweened value is set within the
        // call; here nothing moves until the next Update.
        enabled = true;
    }

    public void ResetToBeginning()
    {
        mStarted = false;
        mFactor = mDir > 0f ? 0f : 1f;
        OnUpdate(Ease(mFactor));
    }

    public static T Begin<T>(GameObject go, float duration) where T : UITweener
    {
        T comp = go.GetComponent<T>();
        if (comp == null)
        {
            comp = go.AddComponent<T>();
        }
        comp.mStarted = false;
        comp.mFactor = 0f;
        comp.mDir = 1f;
        comp.duration = duration;
        comp.style = Style.Once;
        comp.eventReceiver = null;
        comp.callWhenFinished = null;
        comp.enabled = true;
        return comp;
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void OnUpdate(float f)
    {
        transform.localPosition = from + (to - from) * f;
    }

    public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
    {
        TweenPosition comp = Begin<TweenPosition>(go, duration);
        comp.from = go.transform.localPosition;
        comp.to = pos;
        return comp;
    }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    protected override void OnUpdate(float f)
    {
        transform.localScale = from + (to - from) * f;
    }

    public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
    {
        TweenScale comp = Begin<TweenScale>(go, duration);
        comp.from = go.transform.localScale;
        comp.to = scale;
        return comp;
    }
}

public class TweenRotation : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void OnUpdate(float f)
    {
        transform.localRotation = Quaternion.Euler(from + (to - from) * f);
    }
}

public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    UIRect Rect()
    {
        UIRect r = GetComponent<UIRect>();
        return r != null ? r : GetComponentInChildren<UIRect>();
    }

    protected override void OnUpdate(float f)
    {
        UIRect r = Rect();
        if (r != null)
        {
            r.alpha = Mathf.Lerp(from, to, f);
        }
    }

    public static TweenAlpha Begin(GameObject go, float duration, float alpha)
    {
        TweenAlpha comp = Begin<TweenAlpha>(go, duration);
        UIRect r = comp.Rect();
        comp.from = r != null ? r.alpha : 1f;
        comp.to = alpha;
        return comp;
    }
}

// Springs its panel's transform to the target position, then switches itself off.
public class SpringPanel : MonoBehaviour
{
    public Vector3 target = Vector3.zero;
    public float strength = 10f;

    void Update()
    {
        Vector3 p = transform.localPosition;
        Vector3 next = Vector3.Lerp(p, target, 1f - Mathf.Exp(-strength * Time.unscaledDeltaTime));
        if ((next - target).sqrMagnitude < 0.01f)
        {
            next = target;
            enabled = false;
        }
        // Only the transform moves; NGUI's SpringPanel also shifts its UIPanel's clip offset by
        // the same step, so clipped content stays in view, and runs an onFinished callback on
        // arrival.
        transform.localPosition = next;
    }
}
