/*
 * Plain data for one shop entry: the game item and its shop type, preformatted display strings for
 * title, description, cost, discount and banner, and integer amounts of gold, gems and each token
 * kind.
 */
using UnityEngine;
using I2.Loc;

public class ShopUIDataItem
{
  public GCGameItemBase GCGameItem;
  public ShopItemType ShopItemType;

  public Sprite Icon;
  public string SpriteName;
  public string Title;
  public string Description;
  public string Cost;
  public string Discount;
  public string BannerTitle;
  public string BannerValue;
  public int GoldAmount;
  public int GemsAmount;
  public int EngineTokenAmount;
  public int HandlingTokenAmount;
  public int SuspensionTokenAmount;
  public int GripTokenAmount;
  public int BoostersTokenAmount;
}
