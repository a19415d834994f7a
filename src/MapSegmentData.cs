using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Class that contains the data for a life preview of a map segment.
/// </summary>
[Serializable]
public class MapSegmentData
{
    /// <summary>
    /// Preview data for one map segment.
    /// </summary>
    public string ID;
    public string Name;
    public List<MapControlPoints> ControlPoints;
}

/// <summary>
/// A List representation of map segment data for drag and drop purposes.
/// </summary>
[Serializable]
[CreateAssetMenu(fileName = "MapSegmentsData", menuName = "Data/MapSegmentsData")]
public class MapSegments : ScriptableObject
{
    public List<MapSegmentData> Data;
}
