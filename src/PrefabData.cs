using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One dressing prefab and the clones of it placed along the road. MapGenerator.Save adds to
/// clonesData, so it is never null.
/// </summary>
[Serializable]
public class PrefabData
{
    public GameObject prefabToClone;
    public List<CloneData> clonesData = new List<CloneData>();
}
