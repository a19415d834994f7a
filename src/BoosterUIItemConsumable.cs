/*
 * Pairs a consumable game item with a float value for a booster entry.
 */
using UnityEngine;

public class BoosterUIItemConsumable
{
  public GCConsumableGameItem Item;
  public float Value;
}
