/*
 * Plain data for one loot entry: name, amount text, description, sprite, rarity, cosmetic type,
 * game item, and ad and equipped flags.
 */
using Random = UnityEngine.Random;
using System;
using UnityEngine;

public class LootUIDataItem
{
  public string Name;
  public string AmountText;
  public string Description;
  public Sprite Sprite;
  public Rarity Rarity;
  public CosmeticType CosmeticType;
  public GCGameItemBase GameItem;
  public bool HasAd;
  public bool IsEquipped;
}
