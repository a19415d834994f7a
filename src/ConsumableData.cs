using UnityEngine;

using System;
using System.Collections.Generic;

/// <summary>
/// Scriptable Object that contains information about consumables
/// </summary>
[System.Serializable]
[CreateAssetMenu(fileName = "ConsumableData", menuName = "Data/ConsumableData")]
public class ConsumableData : ScriptableObject
{
    /// <summary>
    /// The list starts empty on a new asset, so it is never null until the inspector or code
    /// assigns null.
    /// </summary>
    public List<Consumable> Consumables = new List<Consumable>();
}
