using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The two path helpers of iTween the paths use: a Catmull-Rom curve through the node positions, with a
/// control point added before the first and after the last node (a closed loop when the first node is
/// also the last).
/// </summary>
public class iTween
{
    /// <summary>
    /// The point at a 0 to 1 fraction along the curve; needs at least two nodes.
    /// </summary>
    public static Vector3 PointOnPath(List<SinglePathNode> path, float percent)
    {
        return Interp(PathControlPointGenerator(path), percent);
    }

    /// <summary>
    /// The curve's length, summed over Count × 20 straight pieces.
    /// </summary>
    public static float PathLength(List<SinglePathNode> path)
    {
        Vector3[] points = PathControlPointGenerator(path);
        float length = 0;
        Vector3 prePoint = Interp(points, 0);
        int smoothAmount = path.Count * 20;
        for (int i = 1; i <= smoothAmount; i++)
        {
            Vector3 point = Interp(points, (float)i / smoothAmount);
            length += Vector3.Distance(prePoint, point);
            prePoint = point;
        }
        return length;
    }

    private static Vector3[] PathControlPointGenerator(List<SinglePathNode> path)
    {
        Vector3[] points = new Vector3[path.Count + 2];
        for (int i = 0; i < path.Count; i++)
        {
            points[i + 1] = path[i].position;
        }
        int last = points.Length - 1;
        points[0] = points[1] + (points[1] - points[2]);
        points[last] = points[last - 1] + (points[last - 1] - points[last - 2]);
        if (points[1] == points[last - 1])
        {
            points[0] = points[last - 2];
            points[last] = points[2];
        }
        return points;
    }

    private static Vector3 Interp(Vector3[] points, float t)
    {
        int numSections = points.Length - 3;
        int currPt = Mathf.Min(Mathf.FloorToInt(t * numSections), numSections - 1);
        float u = t * numSections - currPt;
        Vector3 a = points[currPt];
        Vector3 b = points[currPt + 1];
        Vector3 c = points[currPt + 2];
        Vector3 d = points[currPt + 3];
        return 0.5f * ((-a + 3f * b - 3f * c + d) * (u * u * u) + (2f * a - 5f * b + 4f * c - d) * (u * u) + (-a + c) * u + 2f * b);
    }
}
