// Stand-in for the game engine, namespace UnityEngine (AnimationCurve, Animation, Animator with clip-end events, AudioSource, AudioClip, Sprite, Texture, ParticleSystem; nothing is drawn or heard).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public struct Keyframe
{
    public float time, value, inTangent, outTangent;
    public Keyframe(float time, float value) : this(time, value, 0f, 0f) { }
    public Keyframe(float time, float value, float inTangent, float outTangent)
    {
        this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent;
    }
}

public class AnimationCurve
{
    Keyframe[] k;
    public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }

    public Keyframe[] keys
    {
        get => (Keyframe[])k.Clone();
        set => k = (value ?? new Keyframe[0]).OrderBy(x => x.time).ToArray();
    }

    /// <summary>In and out tangent become the weighted mean of the slopes to the neighbours (end keys: the one neighbour's slope).</summary>
    public void SmoothTangents(int index, float weight)
    {
        if (k.Length < 2 || index < 0 || index >= k.Length) return;
        float m;
        if (index == 0) m = Slope(0, 1);
        else if (index == k.Length - 1) m = Slope(index - 1, index);
        else m = (1f + weight) * 0.5f * Slope(index - 1, index) + (1f - weight) * 0.5f * Slope(index, index + 1);
        k[index].inTangent = k[index].outTangent = m;
    }
    float Slope(int a, int b)
    {
        float dx = k[b].time - k[a].time;
        return Math.Abs(dx) < 1e-12f ? 0f : (k[b].value - k[a].value) / dx;
    }

    /// <summary>Cubic Hermite between the keys around time; clamped to the end values outside them.</summary>
    public float Evaluate(float time)
    {
        if (k.Length == 0) return 0f;
        if (time <= k[0].time) return k[0].value;
        if (time >= k[k.Length - 1].time) return k[k.Length - 1].value;
        int i = 0;
        while (time > k[i + 1].time) i++;
        Keyframe a = k[i], b = k[i + 1];
        float dt = b.time - a.time;
        if (float.IsInfinity(a.outTangent) || float.IsInfinity(b.inTangent)) return a.value;
        float t = (time - a.time) / dt, t2 = t * t, t3 = t2 * t;
        return (2 * t3 - 3 * t2 + 1) * a.value + (t3 - 2 * t2 + t) * a.outTangent * dt
             + (-2 * t3 + 3 * t2) * b.value + (t3 - t2) * b.inTangent * dt;
    }
}

/// <summary>Legacy animation player: remembers the clip it plays; ClipLength (seconds, 0 = until stopped) ends it.</summary>
public class Animation : Behaviour
{
    public string DefaultClip = "";
    public float ClipLength;
    public string CurrentClip { get; private set; }
    bool playing;
    double startedAt;

    public bool isPlaying => playing && (ClipLength <= 0f || EngineHost.now - startedAt < ClipLength);
    public bool Play() => Play(string.IsNullOrEmpty(DefaultClip) ? CurrentClip ?? "" : DefaultClip);
    public bool Play(string animation)
    {
        CurrentClip = animation;
        playing = true;
        startedAt = EngineHost.now;
        return true;
    }
    public void Stop() => playing = false;
}

/// <summary>State machine stand-in: bool parameters, the state played by name, and clip-end events the host registers.</summary>
public class Animator : Behaviour
{
    [Serializable] class ClipEvent { public string param; public bool value; public float length; public Component target; public string method; }
    class Pending { public Animator animator; public ClipEvent ev; public float left; }

    static readonly List<Pending> pending = new List<Pending>();
    readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
    readonly List<ClipEvent> events = new List<ClipEvent>();
    public string CurrentState { get; private set; }

    /// <summary>Host API: when SetBool(boolName, value) changes the parameter to value, `method` is sent to target
    /// after clipLength seconds of game time while this animator is active (a flip back cancels it).</summary>
    public void AddEvent(string boolName, bool value, float clipLength, Component target, string method) =>
        events.Add(new ClipEvent { param = boolName, value = value, length = clipLength, target = target, method = method });

    public void SetBool(string name, bool value)
    {
        if (bools.TryGetValue(name, out var old) && old == value) return;
        bools[name] = value;
        pending.RemoveAll(p => p.animator == this && p.ev.param == name);
        foreach (var e in events)
            if (e.param == name && e.value == value) pending.Add(new Pending { animator = this, ev = e, left = e.length });
    }
    public void Play(string stateName) => CurrentState = stateName;

    internal static void Advance(float dt)
    {
        foreach (var p in pending.ToArray())
        {
            if (!p.animator) { pending.Remove(p); continue; }
            if (!p.animator.isActiveAndEnabled) continue;
            p.left -= dt;
            if (p.left > 1e-5f) continue;
            pending.Remove(p);
            if (p.ev.target && !Lifecycle.Call(p.ev.target, p.ev.method))
                Debug.LogError("AnimationEvent '" + p.ev.method + "' has no receiver on " + p.ev.target.name);
        }
    }
    internal static void HostReset() => pending.Clear();
}

public class AudioClip : Object
{
    public float length;
}

/// <summary>Sound player: a non-looping clip with a length stops by itself after it.</summary>
public class AudioSource : Behaviour
{
    public AudioClip clip;
    public bool loop, mute;
    public float volume = 1f;
    bool playing;
    double startedAt;

    public bool isPlaying => playing && (loop || clip == null || clip.length <= 0f || EngineHost.now - startedAt < clip.length);
    public void Play() { playing = true; startedAt = EngineHost.now; }
    public void PlayOneShot(AudioClip clip, float volumeScale) { }
}

public class Texture : Object { }

public class Texture2D : Texture
{
    public Texture2D() { }
    public Texture2D(int width, int height) { }
}

public class Sprite : Object
{
    public Sprite() { }
    public Sprite(string name) { this.name = name; }
}

public class ParticleSystem : Component
{
    public bool isPlaying { get; private set; }
    public void Play() => isPlaying = true;
    public void Stop() => isPlaying = false;
}
