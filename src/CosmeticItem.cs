using System;

/// <summary>
/// One cosmetic of a catalogue: its game item ID, its rarity (a Rarity value as int) and the name
/// of its icon sprite.
/// </summary>
[Serializable]
public class CosmeticItem
{
    public string ID;
    public int Rarity;
    public string SpriteName;
}
