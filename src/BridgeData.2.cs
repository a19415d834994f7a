/*
 * Serializable settings for one bridge: segment tension, spacing, count and mass, plus the start,
 * end, segment parent, rope and bridge positions.
 */
using System;
using UnityEngine;

[Serializable]
public class BridgeData
{
    public float SegmentTension;
    public float SegmentSpacing;
    public uint SegementsToMake;
    public float m_mass = 7.5f;

    // Needed for Editor
    public GameObject CurrentGameObjectInstance;

    public Vector3 m_start;
    public Vector3 m_end;
    public Vector3 m_segmentParent;
    public Vector3 m_frontRope;
    public Vector3 m_backRope;
    public Vector3 m_bridge;
}
