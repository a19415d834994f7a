/*
 * Plain data for an upgrade view: token and gold balances against their costs, unlock level, gem
 * amounts and loot gem cost, button texts and sprites, a readiness flag, and the level-up gem
 * reward and reward item.
 */
using System.Collections.Generic;
using UnityEngine;

public class UpgradeUIDataItem
{
  public List<int> TokensOwned;
  public int TokenCostPerType;
  public int GoldOwned;
  public int GoldCost;
  public int UnlockLevel;
  public int ExtraGemAmount;
  public string TopButtonText;
  public string BottomButtonText;
  public Sprite ButtonSprite;
  public bool IsUpgradeReady;
  public int LootGemCost;
  public Sprite ToolboxButtonSprite;
  public Sprite PaintboxButtonSprite;
  public int LevelUpGemReward;
  public GCGameItemReference LevelUpRewardItem;
}
