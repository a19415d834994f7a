/*
 * Plain data for one booster: its type, equipped flag, attached consumable with a value, duration
 * and sprite.
 */
using UnityEngine;

public class BoosterUIDataItem
{
  public BoosterType Type;
  public bool IsEquipped;
  public BoosterUIItemConsumable Consumable;
  public float Duration;

  public Sprite Sprite;
}
