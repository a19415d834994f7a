using UnityEngine;
using I2.Loc;

using System;

/// <summary>
/// Scriptable object to store delivery success sprites
/// </summary>
[Serializable]
[CreateAssetMenu(fileName = "DeliverysuccessSpriteData", menuName = "Data/DeliverysuccessSpriteData")]
public class DeliverysuccessSpriteData : ScriptableObject
{
    /// <summary>
    /// Each sprite has a matching name field. The two are separate values and are not kept in sync
    /// here.
    /// </summary>
    public Sprite DeliveryDefaultBackground;
    public string DefaultBackgroundSpriteName;
    public Sprite DeliverySpecialBackground;
    public string SpecialBackgroundSpriteName;
}
