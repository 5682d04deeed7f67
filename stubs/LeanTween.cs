// Replacement for the LeanTween tweening library (LeanTween, LTDescr), which no registry serves:
// only the members the scripts call. Tweens advance every frame, in unscaled time when they ignore
// the time scale, and move localScale from where it was to the target; onComplete runs at the end,
// and a ping-pong runs back and forth until cancelled.
using System;
using System.Collections.Generic;
using UnityEngine;

public class LTDescr
{
    internal GameObject target;
    internal Vector3 from, to;
    internal float duration, passed;
    internal bool ignoreTimeScale, pingPong;
    internal Action onComplete;

    public LTDescr setIgnoreTimeScale(bool useUnScaledTime)
    {
        ignoreTimeScale = useUnScaledTime;
        return this;
    }

    public LTDescr setOnComplete(Action onComplete)
    {
        this.onComplete = onComplete;
        return this;
    }

    public LTDescr setLoopPingPong()
    {
        pingPong = true;
        return this;
    }
}

public static class LeanTween
{
    internal static readonly List<LTDescr> tweens = new List<LTDescr>();

    public static LTDescr scale(GameObject gameObject, Vector3 to, float time)
    {
        var tween = new LTDescr { target = gameObject, from = gameObject.transform.localScale, to = to, duration = time };
        tweens.Add(tween);
        return tween;
    }

    public static void cancel(GameObject gameObject) => tweens.RemoveAll(t => t.target == gameObject);

    internal static void Advance()
    {
        foreach (var tween in tweens.ToArray())
        {
            if (!tweens.Contains(tween))
                continue;
            if (tween.target == null)
            {
                tweens.Remove(tween);
                continue;
            }
            tween.passed += tween.ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
            float t = Mathf.Clamp01(tween.passed / tween.duration);
            tween.target.transform.localScale = Vector3.Lerp(tween.from, tween.to, t);
            if (t < 1)
                continue;
            if (tween.pingPong)
            {
                (tween.from, tween.to) = (tween.to, tween.from);
                tween.passed = 0;
            }
            else
            {
                tweens.Remove(tween);
                tween.onComplete?.Invoke();
            }
        }
    }
}
