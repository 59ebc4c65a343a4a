/*
 * Turns a polyline into a denser, smooth one. Each axis becomes an AnimationCurve keyed by point
 * index, and new points are sampled between each pair of original points at a spacing set by
 * segmentSize.
 */
using UnityEngine;
using System.Collections.Generic;


public class LineSmoother : MonoBehaviour
{
    public static Vector3[] SmoothLine(Vector3[] inputPoints, float segmentSize)
    {
        AnimationCurve yCurve = new AnimationCurve();
        AnimationCurve xCurve = new AnimationCurve();

        AnimationCurve zCurve = new AnimationCurve();

        Keyframe[] ksX = new Keyframe[inputPoints.Length];
        Keyframe[] ksY = new Keyframe[inputPoints.Length];
        Keyframe[] ksZ = new Keyframe[inputPoints.Length];
        

        for (int i = 0; i < inputPoints.Length; ++i)
        {
            // Time is the point index, so original point j sits at time j and the span to the next
            // point covers one unit.
            ksX[i] = new Keyframe(i, inputPoints[i].x);
            ksY[i] = new Keyframe(i, inputPoints[i].y);
            ksZ[i] = new Keyframe(i, inputPoints[i].z);
        }

        xCurve.keys = ksX;
        yCurve.keys = ksY;
        zCurve.keys = ksZ;

        for (int n = 0; n < inputPoints.Length; ++n)
        {
            // Smoothing each key's tangents lets the curve pass through the points without sharp
            // corners.
            xCurve.SmoothTangents(n, 0.0f);
            yCurve.SmoothTangents(n, 0.0f);
            zCurve.SmoothTangents(n, 0.0f);
        }
        List<Vector3> tmp = new List<Vector3>();
        for (int j = 0; j < inputPoints.Length; j++)
        {
            tmp.Add(inputPoints[j]);
            if (j + 1 < inputPoints.Length)
            {
                float oiriginalDist = Vector3.Distance(inputPoints[j], inputPoints[j + 1]);
                // Example: distance 0.5 and segmentSize 0.15 give 3 segments, which adds points at
                // times j+1/3 and j+2/3; a span shorter than twice segmentSize adds none.
                int segments = (int)(oiriginalDist / segmentSize);
                for (int i = 1; i < segments; i++)
                {
                    var time = (float)i / segments + j;
                    Vector3 newPos = new Vector3(xCurve.Evaluate(time), yCurve.Evaluate(time), zCurve.Evaluate(time));
                    tmp.Add(newPos);
                }
            }
        }
        return tmp.ToArray();
    }
}
