/*
 * Plain data for one cosmetic: ID, game item, cosmetic type, equipped and owned flags, sprite and
 * colour.
 */
using UnityEngine;

public class CosmeticsUIDataItem
{
  public string ItemID;
  public GCNonConsumableGameItem GameItem;
  public CosmeticType CosmeticType;
  public bool IsEquipped;
  public bool isOwned;

  public Sprite Sprite;
  public Color Color;
}
