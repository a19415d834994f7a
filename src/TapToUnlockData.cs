/*
 * Serializable record of a cosmetic's rarity and type plus whether tap-to-unlock was pressed.
 */
using UnityEngine;

[System.Serializable]
public class TapToUnlockData
{
    [SerializeField]
    public Rarity Rarity;

    [SerializeField]
    public CosmeticType CosmeticType;

    [SerializeField]
    public bool TapToUnlockPressed;
}
