// Stand-in for the DOTween tweening library (tweens and sequences driven by the engine stand-in's frame Tick).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening;

public delegate void TweenCallback();

public enum LoopType { Restart, Yoyo }

public enum Ease { Unset, Linear, OutQuad = 6, InBack = 26, OutBack, OutBounce = 30 } // the library's numbers

public abstract class Tween
{
    internal object id, target;
    internal float delay, duration, overshoot = 1.70158f, elapsedDelay, position;
    internal int loops = 1, completedLoops;
    internal Ease ease = Ease.OutQuad;
    internal LoopType loopType = LoopType.Restart;
    internal bool killed, started;
    internal TweenCallback onComplete, onUpdate;

    public void Kill(bool complete = false)
    {
        if (killed) return;
        if (complete) { Goto(duration); onComplete?.Invoke(); }
        killed = true;
    }

    internal float Eased(float t) => EaseMath.Apply(ease, t, overshoot);
    internal abstract void Startup();
    /// <summary>Shows the tween at `time` within the current loop.</summary>
    internal abstract void Goto(float time);

    /// <summary>Advances by dt; returns true once the tween has finished.</summary>
    internal bool Advance(float dt)
    {
        if (killed) return true;
        if (elapsedDelay < delay)
        {
            elapsedDelay += dt;
            if (elapsedDelay < delay - 1e-5f) return false;
            dt = elapsedDelay - delay;
            elapsedDelay = delay;
        }
        if (!started) { started = true; Startup(); }
        position += dt;
        while (true)
        {
            bool yoyoBack = loopType == LoopType.Yoyo && completedLoops % 2 == 1;
            if (position < duration - 1e-5f)
            {
                Goto(yoyoBack ? duration - position : position);
                onUpdate?.Invoke();
                return killed;
            }
            Goto(yoyoBack ? 0f : duration);
            completedLoops++;
            if (loops >= 0 && completedLoops >= loops)
            {
                onUpdate?.Invoke();
                killed = true;
                onComplete?.Invoke();
                return true;
            }
            position = duration <= 0f ? 0f : position - duration;
            LoopRestart();
            if (duration <= 0f) return false;
        }
    }
    internal virtual void LoopRestart() { }
}

public sealed class Tweener : Tween
{
    readonly Func<object> getter;
    readonly Action<object, float> apply;
    object from;

    internal Tweener(object target, float duration, Func<object> getter, Action<object, float> apply)
    {
        this.target = target; this.duration = duration; this.getter = getter; this.apply = apply;
    }
    internal override void Startup() => from = getter();
    internal override void Goto(float time)
    {
        if (!started) { started = true; Startup(); }
        apply(from, duration <= 0f ? 1f : Eased(Mathf.Clamp01(time / duration)));
    }
}

public sealed class Sequence : Tween
{
    readonly List<(float at, Tween tween)> items = new List<(float, Tween)>();
    readonly HashSet<Tween> done = new HashSet<Tween>();

    internal Sequence() { ease = Ease.Linear; }

    public Sequence Append(Tween t) { Add(duration, t); return this; }
    public Sequence PrependInterval(float interval)
    {
        for (int i = 0; i < items.Count; i++) items[i] = (items[i].at + interval, items[i].tween);
        duration += interval;
        return this;
    }

    void Add(float at, Tween t)
    {
        DOTween.active.Remove(t);
        items.Add((at, t));
        duration = Math.Max(duration, at + t.delay + t.duration * Math.Max(t.loops, 1));
    }

    internal override void Startup() { }
    internal override void LoopRestart() => done.Clear();
    internal override void Goto(float time)
    {
        foreach (var (at, t) in items)
        {
            float local = time - at - t.delay;
            if (local < 0f || t.killed || done.Contains(t) || t.target is UnityEngine.Object o && !o) continue;
            float span = t.duration * Math.Max(t.loops, 1);
            if (local >= span - 1e-5f)
            {
                t.Goto(t.loopType == LoopType.Yoyo && t.loops % 2 == 0 ? 0f : t.duration);
                done.Add(t);
                t.onComplete?.Invoke();
            }
            else
            {
                float inLoop = t.duration <= 0f ? 0f : local % t.duration;
                bool back = t.loopType == LoopType.Yoyo && (int)(local / Math.Max(t.duration, 1e-6f)) % 2 == 1;
                t.Goto(back ? t.duration - inLoop : inLoop);
            }
            t.onUpdate?.Invoke();
        }
    }
}

public static class DOTween
{
    internal static readonly List<Tween> active = new List<Tween>();
    static bool hooked;

    public static void Init() => Hook();
    static void Hook()
    {
        if (hooked) return;
        hooked = true;
        EngineHost.Tick += Update;
    }
    internal static void HostReset() { active.Clear(); hooked = false; }

    internal static T Add<T>(T t) where T : Tween { Hook(); active.Add(t); return t; }

    public static Sequence Sequence() => Add(new Sequence());

    /// <summary>Kills the tweens whose id (or target) equals targetOrId; returns how many.</summary>
    public static int Kill(object targetOrId, bool complete = false)
    {
        var hit = active.Where(t => !t.killed && (Equals(t.id, targetOrId) || ReferenceEquals(t.target, targetOrId))).ToList();
        foreach (var t in hit) t.Kill(complete);
        active.RemoveAll(t => t.killed);
        return hit.Count;
    }

    public static int KillAll(bool complete = false)
    {
        var all = active.ToList();
        foreach (var t in all) t.Kill(complete);
        active.Clear();
        return all.Count;
    }

    static void Update(float dt)
    {
        foreach (var t in active.ToArray())
        {
            if (t.killed) continue;
            if (t.target is UnityEngine.Object o && !o) { t.killed = true; continue; }
            try { t.Advance(dt); }
            catch (Exception e) { Debug.LogWarning("Tween callback error: " + e); t.killed = true; }
        }
        active.RemoveAll(t => t.killed);
    }

    internal static Tweener To(object target, float duration, Func<object> getter, Action<object, float> apply) =>
        Add(new Tweener(target, duration, getter, apply));
}

public static class TweenSettingsExtensions
{
    public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
    public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween { t.onUpdate = action; return t; }
    public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
    public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
    public static T SetEase<T>(this T t, Ease ease, float overshoot) where T : Tween { t.ease = ease; t.overshoot = overshoot; return t; }
    public static T SetLoops<T>(this T t, int loops) where T : Tween { t.loops = loops == 0 ? 1 : loops; return t; }
    public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween { t.loopType = loopType; return t.SetLoops(loops); }
    public static T SetId<T>(this T t, object id) where T : Tween { t.id = id; return t; }
    /// <summary>
    /// Returns the tween unchanged: tweens here run as soon as they are created and cannot be
    /// paused, so there is nothing to resume.
    /// </summary>
    public static T Play<T>(this T t) where T : Tween => t;
}

/// <summary>The DO... shortcuts: each tweens one property from its value at start (after the delay) to the end value.</summary>
public static class ShortcutExtensions
{
    static Vector3 V(Vector3 a, Vector3 b, float k) => Vector3.LerpUnclamped(a, b, k);

    public static Tweener DOScale(this Transform t, Vector3 endValue, float duration) =>
        DOTween.To(t, duration, () => t.localScale, (from, k) => t.localScale = V((Vector3)from, endValue, k));
    /// <summary>
    /// snapping is ignored; DOTween rounds the values to whole numbers when it is true.
    /// </summary>
    public static Tweener DOMove(this Transform t, Vector3 endValue, float duration, bool snapping = false) =>
        DOTween.To(t, duration, () => t.position, (from, k) => t.position = V((Vector3)from, endValue, k));
    /// <summary>
    /// snapping is ignored here as well.
    /// </summary>
    public static Tweener DOLocalMove(this Transform t, Vector3 endValue, float duration, bool snapping = false) =>
        DOTween.To(t, duration, () => t.localPosition, (from, k) => t.localPosition = V((Vector3)from, endValue, k));
    public static Tweener DOFade(this Graphic g, float endValue, float duration) =>
        DOTween.To(g, duration, () => g.color.a, (from, k) => { var c = g.color; c.a = (float)from + (endValue - (float)from) * k; g.color = c; });
    /// <summary>Types endValue over the old text, letter by letter.</summary>
    public static Tweener DOText(this Text text, string endValue, float duration, bool richTextEnabled = true) =>
        DOTween.To(text, duration, () => text.text ?? "", (from, k) =>
        {
            // richTextEnabled is ignored, so tags in endValue are typed out character by
            // character; DOTween skips over rich-text tags when it is true.
            var s = (string)from;
            int n = Mathf.Clamp(Mathf.RoundToInt(endValue.Length * k), 0, endValue.Length);
            text.text = endValue.Substring(0, n) + (s.Length > n ? s.Substring(n) : "");
        });
}

static class EaseMath
{
    /// <summary>Each Out ease is its In ease mirrored: 1 - In(1 - t).</summary>
    internal static float Apply(Ease ease, float t, float s)
    {
        switch (ease)
        {
            case Ease.Linear: return t;
            case Ease.InBack: return InBack(t, s);
            case Ease.OutBack: return 1f - InBack(1f - t, s);
            case Ease.OutBounce: return 1f - InBounce(1f - t);
            default: return 1f - InQuad(1f - t); // OutQuad, the default
        }
    }

    static float InQuad(float t) => (float)Math.Pow(t, 2);
    static float InBack(float t, float s) => t * t * ((s + 1f) * t - s);
    static float InBounce(float t) => 1f - Bounce(1f - t);

    static float Bounce(float t)
    {
        if (t < 1f / 2.75f) return 7.5625f * t * t;
        if (t < 2f / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
        if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
        t -= 2.625f / 2.75f;
        return 7.5625f * t * t + 0.984375f;
    }
}
