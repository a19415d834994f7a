using System;

/// <summary>
/// Adds no members of its own; the sprite name is the topper's sprite on the vehicle.
/// </summary>
[Serializable]
public class Topper : CosmeticItem
{
}
