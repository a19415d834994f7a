using System;
using UnityEngine;

/// <summary>
/// One placed clone, in the map's local space, and its height above the road.
/// </summary>
[Serializable]
public class CloneData
{
    public Vector3 position;
    public Quaternion rotation = Quaternion.identity;
    public Vector3 scale = Vector3.one;
    public float offset;
}
