using UnityEngine;
using System.Linq;

using System;
using System.Collections.Generic;

/// <summary>
/// Class that holds all tile prefabs and it's child classes.
/// </summary>
[System.Serializable]
public class MapControlPoints
{
    /// <summary>
    /// World-space control points for a spline.
    /// </summary>
    public Vector3[] Positions;
}

/// <summary>
/// Scriptable object that holds all tile prefabs and it's child classes. This data can be created and saved from the editor.
/// Values: 
/// - control points of splines
/// - tile prefabs
/// </summary>
[System.Serializable]
public class MapData : ScriptableObject
{
    /// <summary>
    /// MapDataRepository keys on ID, so IDs must be unique and non-null.
    /// </summary>
    public string ID;
    public string Name;
    public EnvironmentType EnvironmentType;
    public SplineData SplineData;
    public PrefabPoolData PrefabPoolData;
    public List<BridgeData> BridgesData;
}
