/*
 * Groups the loot entries shown for one box with its closed and open sprites and an ad flag.
 */
using System.Collections.Generic;
using UnityEngine;

public class LootUIDataContainer
{
  public Sprite ClosedBoxSprite;
  public Sprite OpenBoxSprite;
  public bool HasAd;
  public List<LootUIDataItem> DataItems;
}
