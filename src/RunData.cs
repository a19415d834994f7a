/*
 * Serializable run description: identity, character, spline and prefab pool data, time limits,
 * item spawn points and bridge data.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class RunData
{
    public string ID;
    public string Name;
    public Character Character;
    public SplineData SplineData;
    public PrefabPoolData PrefabPoolData;
    public List<int> TimeLimits;
    public List<Vector3> ItemSpawnPoints;
    public List<BridgeData> BridgesData;

}
