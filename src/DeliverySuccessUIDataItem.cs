/*
 * Plain data for a delivery success screen: special and lost package flags, coins earned and tip
 * held apart, the delivered stack and count, token and gold balances against costs, player level,
 * and flags for extra coins, upgrade readiness and a free loot box.
 */
using System.Collections.Generic;
using UnityEngine;

public class DeliverySuccessUIDataItem
{
  public bool IsSpecialPackageStack;
  public bool IsSpecialPackageDelivered;
  public bool IsLostPackageFound;
  public int CoinsEarnedMinusTip;
  public int CoinTip;
  public bool IsExtraCoinsActive;
  public Stack Stack;
  public int PackagesDeliveredAmount;
  public Sprite CharacterSprite;
  public List<int> TokensOwned;
  public int TokenCostPerType;
  public int GoldOwnedMinusTip;
  public int GoldCost;
  public int GoldOwned;
  public int PlayerLevel;
  public bool IsUpgradeReady;
  public LootBoxType SpecialPackageType;
  public bool IsFreeLootBoxReady;
}
