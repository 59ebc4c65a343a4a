// Stand-in for the game engine, namespace UnityEngine (player loop: frames, time, input, coroutines and Invoke; EngineHost is the host's control API, not the engine's).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine;

public static class EngineHost
{
    public static float FrameTime = 1f / 30f;
    public static string DataPath = Env("GAME_DATA_PATH") ?? Path.Combine(Directory.GetCurrentDirectory(), "PlayerData");
    public static string DeviceId = Env("DEVICE_ID") ?? "device-1";
    public static Vector3 MousePosition;
    public static event Action<float> Tick;

    internal static double now;
    internal static float deltaTime;
    internal static int frameCount;
    internal static readonly List<GameObject> roots = new List<GameObject>();
    internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
    internal static readonly List<MonoBehaviour> startQueue = new List<MonoBehaviour>();
    internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
    internal sealed class Call { public MonoBehaviour target; public string method; public double at; }
    internal static readonly List<Call> invokes = new List<Call>();
    internal static readonly List<(Object obj, double at)> destroyQueue = new List<(Object, double)>();
    internal static HashSet<KeyCode> keysPending = new HashSet<KeyCode>(), keysNow = new HashSet<KeyCode>();

    static string Env(string name)
    {
        var v = Environment.GetEnvironmentVariable(name);
        return string.IsNullOrEmpty(v) ? null : v;
    }

    /// <summary>Root GameObjects alive (the camera is not one).</summary>
    public static IEnumerable<GameObject> Roots => roots.Where(g => !g.destroyed).ToArray();

    public static void PressKey(KeyCode key) => keysPending.Add(key);

    /// <summary>One frame: pending Starts, Update, Invokes, coroutines, Tick, end-of-frame waits, pending Destroys.</summary>
    public static void Frame(float dt)
    {
        frameCount++;
        deltaTime = dt;
        now += dt;
        keysNow = keysPending;
        keysPending = new HashSet<KeyCode>();

        for (int guard = 0; startQueue.Count > 0 && guard < 100; guard++)
        {
            var queue = startQueue.ToArray();
            startQueue.Clear();
            foreach (var m in queue)
                if (!m.destroyed && !m.started && m.isActiveAndEnabled) { m.started = true; Lifecycle.Call(m, "Start"); }
        }
        // Only Update is sent each frame; Unity also sends FixedUpdate and LateUpdate, which this
        // stub never calls.
        RunBehaviours("Update");

        foreach (var i in invokes.Where(i => i.at <= now + 1e-6).OrderBy(i => i.at).ToList())
        {
            if (!invokes.Remove(i) || i.target.destroyed) continue;
            if (!Lifecycle.Call(i.target, i.method))
                Debug.LogError("Trying to Invoke method: " + i.target.GetType().Name + "." + i.method + " couldn't be called.");
        }
        Animator.Advance(dt);

        foreach (var c in coroutines.ToArray())
            if (!c.done && c.waitFor == null && !c.endOfFrame && c.resumeFrame <= frameCount && now >= c.resumeAt - 1e-5) Coroutine.Step(c);

        Tick?.Invoke(dt);

        foreach (var c in coroutines.ToArray())
            if (!c.done && c.waitFor == null && c.endOfFrame) { c.endOfFrame = false; Coroutine.Step(c); }

        var dead = destroyQueue.Where(d => d.at <= now + 1e-6).ToList();
        destroyQueue.RemoveAll(d => d.at <= now + 1e-6);
        foreach (var d in dead) Lifecycle.DestroyNow(d.obj);
        keysNow.Clear();
    }

    static void RunBehaviours(string method)
    {
        foreach (var m in behaviours.ToArray())
            if (m.started && !m.destroyed && m.isActiveAndEnabled) Lifecycle.Call(m, method);
    }

    /// <summary>Frames of FrameTime (the last one shorter if needed) until `seconds` of game time passed.</summary>
    public static void Advance(float seconds)
    {
        double left = seconds;
        while (left > 1e-5)
        {
            float dt = (float)Math.Min(FrameTime, left);
            Frame(dt);
            left -= dt;
        }
    }

    /// <summary>Sends OnApplicationPause(paused) to every MonoBehaviour on an active object that declares it.</summary>
    public static void Pause(bool paused)
    {
        foreach (var m in behaviours.ToArray())
            if (!m.destroyed && m.gameObject.activeInHierarchy) Lifecycle.Call(m, "OnApplicationPause", paused);
    }

    /// <summary>Drops every object without callbacks, clears Tick, invokes, coroutines, tweens and keys, sets time 0
    /// and reloads PlayerPrefs (from dataPath when given, else from the current DataPath).</summary>
    public static void Reset(string dataPath = null)
    {
        foreach (var root in roots.ToArray())
            foreach (var g in Lifecycle.Tree(root))
            {
                foreach (var c in g.comps) c.destroyed = true;
                g.destroyed = true;
            }
        roots.Clear(); behaviours.Clear(); startQueue.Clear(); coroutines.Clear(); invokes.Clear(); destroyQueue.Clear();
        keysPending.Clear(); keysNow.Clear();
        Tick = null;
        DG.Tweening.DOTween.HostReset();
        Animator.HostReset();
        Camera.HostReset();
        now = 0; deltaTime = 0; frameCount = 0;
        MousePosition = Vector3.zero;
        if (dataPath != null) DataPath = dataPath;
        PlayerPrefs.Reload();
    }
}

public sealed class WaitForSeconds
{
    internal readonly float seconds;
    public WaitForSeconds(float seconds) { this.seconds = seconds; }
}

public sealed class WaitForEndOfFrame { }

public sealed class Coroutine
{
    internal MonoBehaviour owner;
    internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
    internal readonly List<Coroutine> waiters = new List<Coroutine>();
    internal bool done, endOfFrame;
    internal int resumeFrame;
    internal double resumeAt;
    internal Coroutine waitFor;

    /// <summary>Runs the routine up to its next yield and records what it waits for.</summary>
    internal static void Step(Coroutine c)
    {
        c.resumeAt = 0;
        while (!c.done)
        {
            var top = c.stack.Peek();
            bool moved;
            try { moved = top.MoveNext(); }
            catch (Exception e) { Debug.LogException(e); Stop(c); return; }
            if (c.done) return;
            if (!moved)
            {
                c.stack.Pop();
                if (c.stack.Count == 0) { Stop(c); return; }
                continue;
            }
            switch (top.Current)
            {
                case IEnumerator nested: c.stack.Push(nested); continue;
                case Coroutine other:
                    if (other.done) continue;
                    c.waitFor = other;
                    other.waiters.Add(c);
                    return;
                case WaitForSeconds w:
                    c.resumeFrame = EngineHost.frameCount + 1;
                    c.resumeAt = EngineHost.now + w.seconds;
                    return;
                case WaitForEndOfFrame _: c.endOfFrame = true; return;
                default: c.resumeFrame = EngineHost.frameCount + 1; return;
            }
        }
    }

    internal static void Stop(Coroutine c)
    {
        if (c.done) return;
        c.done = true;
        EngineHost.coroutines.Remove(c);
        foreach (var w in c.waiters.ToArray()) { w.waitFor = null; if (!w.done) Step(w); }
        c.waiters.Clear();
    }
}

public static class Time
{
    /// <summary>
    /// The step the host passed to Frame, with no time scale; Unity multiplies deltaTime by
    /// Time.timeScale.
    /// </summary>
    public static float deltaTime => EngineHost.deltaTime;
}

public enum KeyCode { Escape = 27 }

public static class Input
{
    public static Vector3 mousePosition => EngineHost.MousePosition;
    public static bool GetKeyDown(KeyCode key) => EngineHost.keysNow.Contains(key);
}
