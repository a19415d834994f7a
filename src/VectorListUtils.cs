using UnityEngine;
using System.Collections.Generic;

public static class VectorListUtils
{
    // Converts a list of Vector2s to Vector3s
    public static List<Vector3> Vector2ToVector3(List<Vector2> points)
    {
        List<Vector3> newPoints = new List<Vector3>();
        foreach (var point in points)
        {
            // z is set to 0.
            newPoints.Add(new Vector3(point.x, point.y, 0));
        }

        return newPoints;
    }

    // Converts a list of Vector3s to Vector2s
    public static List<Vector2> Vector3ToVector2(List<Vector3> points)
    {
        List<Vector2> newPoints = new List<Vector2>();
        foreach (var point in points)
        {
            // z is discarded.
            newPoints.Add(new Vector2(point.x, point.y));
        }

        return newPoints;

    }
}
