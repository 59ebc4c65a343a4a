/*
 * Keeps a UI line's control points and redraws the line from a smoothed copy of them whenever they
 * change.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;

[RequireComponent(typeof(UILineRenderer))]
public class BaseLineDrawer : MonoBehaviour
{
    public UILineRenderer LineManager;
    public Transform PointerHelper;

    public float LineSegmentSize = 0.15f;

    [HideInInspector]
    public List<Vector3> MainPoints = new List<Vector3>();

    /// <summary>
    /// Overwrites the last point with PointerHelper's local position and redraws; pos is not read,
    /// and an empty list is left unchanged.
    /// </summary>
    public void GetLinePoint(Vector2 pos)
    {
        if (MainPoints.Count > 0)
        {
            MainPoints[MainPoints.Count - 1] = PointerHelper.localPosition;
            UpdateCurveLine();
        }
    }

    /// <summary>
    /// Moves PointerHelper to pos at z 0 and stores its local position, so all points share its
    /// parent's space.
    /// </summary>
    public void CreatePoint(Vector2 pos)
    {
        PointerHelper.position = new Vector3(pos.x, pos.y, 0);
        MainPoints.Add(PointerHelper.localPosition);
    }

    public void UpdateCurveLine()
    {
        LineManager.Points.Clear();
        LineManager.Points.AddRange(LineSmoother.SmoothLine(MainPoints.ToArray(), LineSegmentSize));
        LineManager.SetVerticesDirty();
    }
    public void ClearLine()
    {
        LineManager.Points.Clear();
        MainPoints.Clear();
        LineManager.SetVerticesDirty();
    }
}
