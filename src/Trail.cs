using System;
using UnityEngine;

/// <summary>
/// A trail cosmetic; Prefab is the trail object put behind the vehicle.
/// </summary>
[Serializable]
public class Trail : CosmeticItem
{
    public GameObject Prefab;
}
