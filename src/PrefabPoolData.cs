using System;
using System.Collections.Generic;

/// <summary>
/// The stored form of a PrefabPool: one entry per dressing prefab with its clones.
/// </summary>
[Serializable]
public class PrefabPoolData
{
    public List<PrefabData> prefabsData = new List<PrefabData>();
}
