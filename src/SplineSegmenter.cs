using UnityEngine;
using System.Collections.Generic;

public static class SplineSegmenter
{
    // Gets the total curve length
    public static float GetCurveLength(Spline spline, int curveIndex)
    {
        // Approximated by 10 chords. A chord is never longer than its arc, so the result can only
        // be at or below the true length. The first pass adds zero.
        Vector3 startingPoint = spline.GetCurvePoint(curveIndex, 0);
        float distance = 0f;

        for (int i = 0; i <= 10; i++)
        {
            Vector3 point = spline.GetCurvePoint(curveIndex, i / 10f);
            distance += Vector3.Distance(startingPoint, point);
            startingPoint = point;
        }

        return distance;
    }

    // Gets the segments for a curve
    public static int GetCurveSegments(Spline spline, int curveIndex, float segmentsLength)
    {
        // Truncates, so a length of 4.7 with segment length 1 gives 4.
        int segments = (int)(GetCurveLength(spline, curveIndex) / segmentsLength);
        return segments;
    }

    // Returns a broken down list of points mesuased by a certain distance, if you were to pass 1 as segments length it would split up a curve into 
    // legth segments of 1. Usefull for making platforms but longers curves could stretch platforms.
    public static List<Vector3> GetCurvePoints(Spline spline, int curveIndex, float segmentsLength)
    {
        int curveSegments = GetCurveSegments(spline, curveIndex, segmentsLength);

        List<Vector3> points = new List<Vector3>();

        for (int segment = 0; segment < curveSegments; segment++)
        {
            // Points are evenly spaced in t, not in distance.
            Vector3 point = spline.GetCurvePoint(curveIndex, (float)segment / (float)curveSegments);
            points.Add(point);
        }

        // Always returns segments + 1 points. A curve shorter than segmentsLength gives only its
        // end point.
        points.Add(spline.GetCurvePoint(curveIndex, 1));

        return points;
    }


}
