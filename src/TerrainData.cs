using System;
using UnityEngine;

/// <summary>
/// How the road is built from its curves: the front face hanging down from the road line, the top
/// face reaching from it into the scene, and the length of the segments each curve is cut into.
/// </summary>
[Serializable]
public class TerrainData
{
    /// <summary>
    /// One face of the road: its material and how far it reaches from the road line.
    /// </summary>
    [Serializable]
    public class Face
    {
        public Material material;
        public float width;
    }

    public Face front = new Face();
    public Face top = new Face();
    public float segmentsLength = 1f;
}
