/*
 * Serializable shop entry: an id, integer item type and bonus label codes, a label value, and an
 * icon with its sprite name.
 */
using System;
using UnityEngine;

[Serializable]
public class ShopDataItem
{
    public string ID;
    public int ShopItemType;
    public int ShopBonusLabel;
    public string BonusLabelValue;

    public Sprite Icon;
    public string SpriteName;

}
