// Stand-in for the game engine, namespace UnityEngine (Transform with a real position/rotation/scale hierarchy, RectTransform, Rect).
using System.Collections.Generic;

namespace UnityEngine;

public class Transform : Component
{
    internal Transform parentT;
    internal readonly List<Transform> children = new List<Transform>();
    internal Vector3 lp, ls = Vector3.one;
    internal Quaternion lr = Quaternion.identity;

    public Vector3 localPosition { get => lp; set => lp = value; }
    public Vector3 localScale { get => ls; set => ls = value; }
    public Vector3 localEulerAngles { get => lr.eulerAngles; set => lr = Quaternion.Euler(value); }

    public Vector3 position
    {
        get => parentT == null ? lp : parentT.TransformPoint(lp);
        set => lp = parentT == null ? value : parentT.InverseTransformPoint(value);
    }
    public Quaternion rotation
    {
        get => parentT == null ? lr : parentT.rotation * lr;
        set => lr = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value;
    }
    public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
    public Vector3 lossyScale => parentT == null ? ls : Vector3.Scale(parentT.lossyScale, ls);
    public Vector3 forward => rotation * Vector3.forward;

    public Vector3 TransformPoint(Vector3 p)
    {
        var q = lp + lr * Vector3.Scale(ls, p);
        return parentT == null ? q : parentT.TransformPoint(q);
    }
    public Vector3 InverseTransformPoint(Vector3 p)
    {
        var q = Quaternion.Inverse(lr) * ((parentT == null ? p : parentT.InverseTransformPoint(p)) - lp);
        return new Vector3(Div(q.x, ls.x), Div(q.y, ls.y), Div(q.z, ls.z));
    }
    static float Div(float a, float b) => Mathf.Abs(b) < 1e-12f ? 0f : a / b;

    public Transform parent { get => parentT; set => SetParent(value, true); }
    public int childCount => children.Count;
    public Transform GetChild(int index) => children[index];

    internal static void Detach(Transform t)
    {
        if (t.parentT != null) t.parentT.children.RemoveAll(x => ReferenceEquals(x, t));
        else EngineHost.roots.RemoveAll(x => ReferenceEquals(x, t.go));
    }

    public void SetParent(Transform p) => SetParent(p, true);
    public void SetParent(Transform p, bool worldPositionStays)
    {
        if (ReferenceEquals(p, parentT)) return;
        Vector3 wp = position, wsc = lossyScale;
        Quaternion wr = rotation;
        Detach(this);
        parentT = p;
        if (p != null) p.children.Add(this);
        else EngineHost.roots.Add(gameObject);
        if (worldPositionStays)
        {
            position = wp;
            rotation = wr;
            var ps = p == null ? Vector3.one : p.lossyScale;
            ls = new Vector3(Div(wsc.x, ps.x), Div(wsc.y, ps.y), Div(wsc.z, ps.z));
        }
        Lifecycle.Refresh(gameObject);
    }
}

public class RectTransform : Transform
{
    public enum Axis { Horizontal, Vertical }

    public Vector2 sizeDelta;
    /// <summary>
    /// Just sizeDelta here; Unity derives rect from the anchors, so the two match only when the
    /// anchors meet at one point.
    /// </summary>
    public Rect rect => new Rect(sizeDelta.x, sizeDelta.y);

    public void SetSizeWithCurrentAnchors(Axis axis, float size)
    {
        if (axis == Axis.Horizontal) sizeDelta.x = size;
        else sizeDelta.y = size;
    }
}

public struct Rect
{
    /// <summary>
    /// Unlike Unity's Rect, this one keeps no x or y position.
    /// </summary>
    public float width, height;
    public Rect(float width, float height) { this.width = width; this.height = height; }
}
