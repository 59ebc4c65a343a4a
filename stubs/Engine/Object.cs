// Stand-in for the game engine, namespace UnityEngine (object model: Object, GameObject, Component, Behaviour, MonoBehaviour, ScriptableObject, Instantiate, Destroy).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine;

public class Object
{
    internal bool destroyed;
    private string objName = "";

    public virtual string name { get => objName; set => objName = value; }

    public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
    public static bool operator ==(Object a, Object b)
    {
        bool an = !a, bn = !b;
        return an || bn ? an && bn : ReferenceEquals(a, b);
    }
    public static bool operator !=(Object a, Object b) => !(a == b);
    public override bool Equals(object other) => other is Object o ? this == o : other == null && !this;
    public override int GetHashCode() => RuntimeHelpers.GetHashCode(this);
    /// <summary>
    /// The short type name is used here, giving for example "Player (GameObject)", whereas Unity
    /// prints the namespaced type name, as in "Player (UnityEngine.GameObject)".
    /// </summary>
    public override string ToString() => name + " (" + GetType().Name + ")";

    public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Cloner.Clone(original, parent, false);
    public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object => (T)Cloner.Clone(original, parent, worldPositionStays);

    public static void Destroy(Object obj, float t = 0f)
    {
        if (obj) EngineHost.destroyQueue.Add((obj, EngineHost.now + t));
    }

    public static T FindObjectOfType<T>(bool includeInactive = false) where T : Object => (T)FindObjectOfType(typeof(T), includeInactive);
    public static Object FindObjectOfType(Type type, bool includeInactive = false) => Find(type, includeInactive).FirstOrDefault();
    public static T[] FindObjectsOfType<T>(bool includeInactive = false) where T : Object => Find(typeof(T), includeInactive).Cast<T>().ToArray();

    static IEnumerable<Object> Find(Type type, bool includeInactive)
    {
        foreach (var root in EngineHost.roots.ToArray())
        {
            // A root object named "Prefabs" is skipped by every Find call in this stub, so nothing
            // under it is ever returned; Unity does not filter roots by name.
            if (root.destroyed || root.name == "Prefabs") continue;
            foreach (var c in root.GetComponentsInChildren<Component>(includeInactive))
                if (type.IsInstanceOfType(c)) yield return c;
        }
    }
}

public sealed class GameObject : Object
{
    internal readonly List<Component> comps = new List<Component>();
    internal bool activeSelfFlag = true, activeState;

    public GameObject(string name) : this(name, Type.EmptyTypes) { }
    public GameObject(string name, params Type[] components) : this(name, components.Contains(typeof(RectTransform)), true)
    {
        activeState = true;
        foreach (var t in components) AddComponent(t);
    }
    internal GameObject(string name, bool rect, bool root)
    {
        this.name = name;
        comps.Add(rect ? new RectTransform { go = this } : new Transform { go = this });
        if (root) EngineHost.roots.Add(this);
    }

    public Transform transform => (Transform)comps[0];
    public bool activeSelf => activeSelfFlag;
    public bool activeInHierarchy => !destroyed && activeSelfFlag && (transform.parentT == null || transform.parentT.gameObject.activeInHierarchy);

    public void SetActive(bool value)
    {
        if (activeSelfFlag == value) return;
        activeSelfFlag = value;
        Lifecycle.Refresh(this);
    }

    public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
    public Component AddComponent(Type type)
    {
        if (typeof(Transform).IsAssignableFrom(type))
        {
            if (type == typeof(RectTransform) && !(transform is RectTransform)) ReplaceTransform();
            return transform;
        }
        if (typeof(EventSystems.UIBehaviour).IsAssignableFrom(type) && !(transform is RectTransform)) ReplaceTransform();
        foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
            if (rc.m_Type0 != null && GetComponent(rc.m_Type0) == null) AddComponent(rc.m_Type0);
        var c = (Component)Activator.CreateInstance(type, true);
        c.go = this;
        comps.Add(c);
        if (c is MonoBehaviour m) EngineHost.behaviours.Add(m);
        if (activeState) Lifecycle.Wake(c);
        return c;
    }

    void ReplaceTransform()
    {
        var old = transform;
        var rt = new RectTransform { go = this, parentT = old.parentT, lp = old.lp, lr = old.lr, ls = old.ls };
        rt.children.AddRange(old.children);
        foreach (var ch in rt.children) ch.parentT = rt;
        if (old.parentT != null) old.parentT.children[old.parentT.children.FindIndex(x => ReferenceEquals(x, old))] = rt;
        comps[0] = rt;
        old.destroyed = true;
    }

    public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
    public Component GetComponent(Type type) => comps.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));
    public T[] GetComponents<T>() => comps.Where(c => !c.destroyed && c is T).Cast<T>().ToArray();
    public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
    public T[] GetComponentsInChildren<T>(bool includeInactive = false)
    {
        var list = new List<T>();
        Collect(this, list, includeInactive);
        return list.ToArray();
    }
    static void Collect<T>(GameObject g, List<T> list, bool inactive)
    {
        if (g.destroyed || (!inactive && !g.activeInHierarchy)) return;
        foreach (var c in g.comps) if (!c.destroyed && c is T t) list.Add(t);
        foreach (var ch in g.transform.children.ToArray()) Collect(ch.gameObject, list, inactive);
    }
    public T GetComponentInParent<T>(bool includeInactive = false)
    {
        for (var t = transform; t != null; t = t.parentT)
            if (includeInactive || t.gameObject.activeInHierarchy)
            {
                var c = t.gameObject.GetComponent<T>();
                if (c != null) return c;
            }
        return default;
    }
}

public class Component : Object
{
    internal GameObject go;
    public GameObject gameObject => go;
    public Transform transform => go.transform;
    public override string name { get => go.name; set => go.name = value; }
    public T GetComponent<T>() => go.GetComponent<T>();
    public T GetComponentInChildren<T>(bool includeInactive = false) => go.GetComponentInChildren<T>(includeInactive);
}

public class Behaviour : Component
{
    internal bool enabledFlag = true, enabledCalled;
    public bool enabled
    {
        get => enabledFlag;
        set
        {
            if (enabledFlag == value) return;
            enabledFlag = value;
            if (go == null || !go.activeState) return;
            if (value) Lifecycle.Wake(this);
            else if (enabledCalled) { enabledCalled = false; Lifecycle.Call(this, "OnDisable"); }
        }
    }
    public bool isActiveAndEnabled => enabledFlag && go != null && go.activeInHierarchy;
}

public class MonoBehaviour : Behaviour
{
    internal bool awoken, started;

    public Coroutine StartCoroutine(IEnumerator routine)
    {
        if (!gameObject.activeInHierarchy)
        {
            Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
            return null;
        }
        var c = new Coroutine { owner = this };
        c.stack.Push(routine);
        EngineHost.coroutines.Add(c);
        Coroutine.Step(c);
        return c;
    }
    public void StopAllCoroutines()
    {
        foreach (var c in EngineHost.coroutines.ToArray()) if (ReferenceEquals(c.owner, this)) Coroutine.Stop(c);
    }

    public void Invoke(string methodName, float time) => EngineHost.invokes.Add(new EngineHost.Call { target = this, method = methodName, at = EngineHost.now + time });
    public void CancelInvoke() => EngineHost.invokes.RemoveAll(i => ReferenceEquals(i.target, this));
}

public class ScriptableObject : Object
{
    public static ScriptableObject CreateInstance(Type type)
    {
        var so = (ScriptableObject)Activator.CreateInstance(type, true);
        // Only Awake is sent here, while Unity also sends OnEnable to a ScriptableObject it has
        // just created.
        Lifecycle.Call(so, "Awake");
        return so;
    }
}

/// <summary>Engine messages (Awake, OnEnable, ...) found by name through reflection.</summary>
internal static class Lifecycle
{
    static readonly Dictionary<(Type, string), MethodInfo> cache = new Dictionary<(Type, string), MethodInfo>();

    internal static MethodInfo Find(Type type, string name, params Type[] args)
    {
        lock (cache)
        {
            if (cache.TryGetValue((type, name), out var mi)) return mi;
            for (var t = type; mi == null && t != null && t != typeof(Object); t = t.BaseType)
                mi = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, args, null);
            return cache[(type, name)] = mi;
        }
    }

    internal static bool Call(object target, string name, params object[] args)
    {
        var mi = Find(target.GetType(), name, args.Select(a => a.GetType()).ToArray());
        if (mi == null) return false;
        try { mi.Invoke(target, args); }
        catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        return true;
    }

    /// <summary>Depth-first list of the subtree.</summary>
    internal static List<GameObject> Tree(GameObject root, List<GameObject> list = null)
    {
        list ??= new List<GameObject>();
        list.Add(root);
        foreach (var ch in root.transform.children.ToArray()) Tree(ch.gameObject, list);
        return list;
    }

    /// <summary>Brings the lifecycle of a subtree in line with its active state.</summary>
    internal static void Refresh(GameObject root)
    {
        var on = new List<GameObject>();
        foreach (var g in Tree(root))
        {
            bool now = g.activeInHierarchy;
            if (now == g.activeState) continue;
            g.activeState = now;
            if (now) { on.Add(g); continue; }
            foreach (var c in g.comps.ToArray())
            {
                if (c is Behaviour b && b.enabledCalled) { b.enabledCalled = false; Call(b, "OnDisable"); }
                if (c is MonoBehaviour m) m.StopAllCoroutines();
            }
        }
        foreach (var g in on)
            foreach (var c in g.comps.ToArray())
                Wake(c);
    }

    internal static void Wake(Component c)
    {
        if (c.destroyed || !c.go.activeState) return;
        if (c is MonoBehaviour m && !m.awoken) { m.awoken = true; Call(m, "Awake"); }
        if (c is Behaviour b && b.enabledFlag && !b.enabledCalled && !c.destroyed && c.go.activeState)
        {
            b.enabledCalled = true;
            if (b is MonoBehaviour mb && !mb.started) EngineHost.startQueue.Add(mb);
            Call(b, "OnEnable");
        }
    }

    /// <summary>OnDisable then OnDestroy for a component, then it is gone.</summary>
    internal static void Kill(Component c, bool callbacks)
    {
        if (c.destroyed) return;
        if (callbacks && c is Behaviour b && b.enabledCalled) { b.enabledCalled = false; Call(b, "OnDisable"); }
        if (c is MonoBehaviour m)
        {
            m.StopAllCoroutines();
            m.CancelInvoke();
            if (callbacks && m.awoken) Call(m, "OnDestroy");
            EngineHost.behaviours.RemoveAll(x => ReferenceEquals(x, m));
        }
        c.destroyed = true;
    }

    internal static void DestroyNow(Object obj)
    {
        if (obj.destroyed) return;
        if (obj is Component comp && !(comp is Transform))
        {
            Kill(comp, true);
            comp.go.comps.RemoveAll(x => ReferenceEquals(x, comp));
            return;
        }
        var root = obj is GameObject g ? g : ((Component)obj).gameObject;
        var tree = Tree(root);
        foreach (var o in tree)
        {
            foreach (var c in o.comps.ToArray()) Kill(c, true);
            o.activeState = false;
            o.destroyed = true;
        }
        Transform.Detach(root.transform);
    }
}

/// <summary>Instantiate: copies a hierarchy and points its inner references at the copies.</summary>
internal static class Cloner
{
    static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();

    internal static Object Clone(Object original, Transform parent, bool stays)
    {
        if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
        var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
        if (!(original is GameObject) && !(original is Component))
        {
            var copy = (Object)CopyObject(original, map);
            copy.name = original.name + "(Clone)";
            return copy;
        }
        var src = original is GameObject g ? g : ((Component)original).gameObject;
        var root = CopyTree(src, map);
        root.name = src.name + "(Clone)";
        foreach (var pair in map.ToArray())
            if (pair.Key is Component c && !(c is Transform)) CopyFields(pair.Key, pair.Value, map);
        var t = root.transform;
        if (parent != null)
        {
            t.parentT = parent;
            parent.children.Add(t);
            if (stays) { t.position = src.transform.position; t.rotation = src.transform.rotation; }
        }
        else
        {
            EngineHost.roots.Add(root);
            t.lp = src.transform.position;
            t.lr = src.transform.rotation;
        }
        Lifecycle.Refresh(root);
        return (Object)map[original];
    }

    static GameObject CopyTree(GameObject src, Dictionary<object, object> map)
    {
        var st = src.transform;
        var g = new GameObject(src.name, st is RectTransform, false) { activeSelfFlag = src.activeSelfFlag };
        var t = g.transform;
        t.lp = st.lp; t.lr = st.lr; t.ls = st.ls;
        if (st is RectTransform sr) ((RectTransform)t).sizeDelta = sr.sizeDelta;
        map[src] = g;
        map[st] = t;
        foreach (var c in src.comps)
        {
            if (c is Transform || c.destroyed) continue;
            var nc = (Component)RuntimeHelpers.GetUninitializedObject(c.GetType());
            nc.go = g;
            if (c is Behaviour b) ((Behaviour)nc).enabledFlag = b.enabledFlag;
            g.comps.Add(nc);
            if (nc is MonoBehaviour m) EngineHost.behaviours.Add(m);
            map[c] = nc;
        }
        foreach (var ch in st.children)
        {
            if (ch.gameObject.destroyed) continue;
            var cg = CopyTree(ch.gameObject, map);
            cg.transform.parentT = t;
            t.children.Add(cg.transform);
        }
        return g;
    }

    static FieldInfo[] Fields(Type type)
    {
        lock (fieldCache)
        {
            if (fieldCache.TryGetValue(type, out var f)) return f;
            var list = new List<FieldInfo>();
            for (var t = type; t != null && t != typeof(object) && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                list.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly));
            return fieldCache[type] = list.ToArray();
        }
    }

    static void CopyFields(object src, object dst, Dictionary<object, object> map)
    {
        foreach (var f in Fields(src.GetType())) f.SetValue(dst, CloneValue(f.GetValue(src), map));
    }

    static object CopyObject(object v, Dictionary<object, object> map)
    {
        var n = RuntimeHelpers.GetUninitializedObject(v.GetType());
        map[v] = n;
        CopyFields(v, n, map);
        return n;
    }

    static bool IsSystem(Type t) => t.Namespace != null && t.Namespace.StartsWith("System");
    static bool IsClosure(Type t) => t.Name.Contains("DisplayClass") && t.IsDefined(typeof(CompilerGeneratedAttribute), false);

    static object CloneValue(object v, Dictionary<object, object> map)
    {
        if (v == null) return null;
        if (map.TryGetValue(v, out var mapped)) return mapped;
        var t = v.GetType();
        if (v is Object || v is string || t.IsPrimitive || t.IsEnum || t.IsPointer) return v;
        if (t.IsValueType && t.Assembly == typeof(Object).Assembly) return v;
        if (v is Delegate d) return CloneDelegate(d, map);
        if (v is Array a)
        {
            if (a.Rank != 1) return a.Clone();
            var na = Array.CreateInstance(t.GetElementType(), a.Length);
            map[v] = na;
            for (int i = 0; i < a.Length; i++) na.SetValue(CloneValue(a.GetValue(i), map), i);
            return na;
        }
        if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
        {
            var nl = (IList)Activator.CreateInstance(t);
            map[v] = nl;
            foreach (var item in (IList)v) nl.Add(CloneValue(item, map));
            return nl;
        }
        if (v is IDictionary dict && t.IsGenericType)
        {
            var nd = (IDictionary)Activator.CreateInstance(t);
            map[v] = nd;
            foreach (DictionaryEntry en in dict) nd[CloneValue(en.Key, map)] = CloneValue(en.Value, map);
            return nd;
        }
        if (IsClosure(t)) return RemapTarget(v, map);
        if (IsSystem(t)) return v;
        if (t.IsValueType || t.IsDefined(typeof(SerializableAttribute), false)) return CopyObject(v, map);
        return v;
    }

    static Delegate CloneDelegate(Delegate d, Dictionary<object, object> map)
    {
        var calls = d.GetInvocationList();
        bool changed = false;
        for (int i = 0; i < calls.Length; i++)
        {
            var target = calls[i].Target;
            var nt = RemapTarget(target, map);
            if (ReferenceEquals(nt, target)) continue;
            calls[i] = Delegate.CreateDelegate(calls[i].GetType(), nt, calls[i].Method);
            changed = true;
        }
        return changed ? Delegate.Combine(calls) : d;
    }

    /// <summary>A delegate target inside the copy becomes the copy; a closure capturing such objects is cloned with them remapped.</summary>
    static object RemapTarget(object target, Dictionary<object, object> map)
    {
        if (target == null) return null;
        if (map.TryGetValue(target, out var m)) return m;
        if (!IsClosure(target.GetType())) return target;
        map[target] = target;
        var fields = Fields(target.GetType());
        var old = fields.Select(f => f.GetValue(target)).ToArray();
        var now = old.Select(v => v == null ? null : map.TryGetValue(v, out var x) ? x : IsClosure(v.GetType()) ? RemapTarget(v, map) : v).ToArray();
        if (old.Zip(now).All(p => ReferenceEquals(p.First, p.Second))) return target;
        var copy = map[target] = RuntimeHelpers.GetUninitializedObject(target.GetType());
        for (int i = 0; i < fields.Length; i++) fields[i].SetValue(copy, now[i]);
        return copy;
    }
}
