using UnityEngine;

public static class MathUtils
{
    // Gets the closest point between 2 points given a point to check against
    public static Vector3 ClosestPointOnSegment(Vector3 p, Vector3 p1, Vector3 p2)
    {
        Vector3 v = p - p1;
        Vector3 d = p2 - p1;

        float lengthSquared = d.sqrMagnitude;
        // A zero-length segment would divide by zero.
        if (lengthSquared == 0f)
            return p1;

        // Clamped so the result stays between p1 and p2. For p = (2,5), p1 = (0,0) and p2 = (4,0)
        // this gives 0.5, or (2,0).
        float DotV = Mathf.Clamp01(Vector3.Dot(v, d) / lengthSquared);

        return p1 + DotV * d;
    }

}
