using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The stored form of a Spline: its control points (three per curve plus the first anchor) and
/// one mode per anchor.
/// </summary>
[Serializable]
public class SplineData
{
    public List<Vector3> controlPoints = new List<Vector3>();
    public List<ControlPointMode> controlPointModes = new List<ControlPointMode>();
}
