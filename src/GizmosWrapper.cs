/*
 * Draws a Rect as a flat gizmo box in the z = 0 plane, setting Gizmos.color for the draw and
 * putting it back to white afterwards.
 */
using UnityEngine;

public static class GizmosWrapper
{
    public static void DrawCube(Rect a_rect, Vector2 positionOffset, Color a_colour)
    {
        Gizmos.color = a_colour;
        // The offset moves the rect's corner, so the centre moves by the same amount: a 2x2 rect
        // at (0,0) with offset (1,1) is drawn centred at (2,2).
        a_rect.position += positionOffset;

        Gizmos.DrawCube(a_rect.center, new Vector3(a_rect.width, a_rect.height, 0));

        Gizmos.color = Color.white;
    }

    public static void DrawWireCube(Rect a_rect, Color a_colour)
    {
        Gizmos.color = a_colour;

        Gizmos.DrawWireCube(a_rect.center, new Vector3(a_rect.width, a_rect.height, 0));

        Gizmos.color = Color.white;
    }
    public static void DrawWireCube(Rect a_rect, Vector3 positionOffset, Vector3 scaleOffset, Color a_colour)
    {
        Gizmos.color = a_colour;

        // scaleOffset multiplies width and height per axis; the z size stays 0 whatever
        // scaleOffset.z is.
        Gizmos.DrawWireCube((Vector3)a_rect.center + positionOffset, Vector3.Scale(new Vector3(a_rect.width, a_rect.height, 0), scaleOffset));

        Gizmos.color = Color.white;
    }
}
