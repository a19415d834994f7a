/*
 * Plain data for a cosmetic set: lock state and unlock level, rarity as a value and as text,
 * background and locked sprites, the set's cosmetic entries, and flags for completion and
 * tap-to-unlock of a bonus cosmetic.
 */
using System.Collections.Generic;
using UnityEngine;

public class CosmeticsGroupUIDataItem
{
  public LockState LockState;
  public int UnlockLevel;
  public string RarityString;
  public Rarity Rarity;
  public Sprite BackgroundSprite;
  public Sprite BonusCosmeticBackgroundSprite;
  public Sprite LockedSprite;

  public List<CosmeticsUIDataItem> CosmeticUIData;

  public bool isSetComplete;
  public bool isTapToUnlockBonusCosmeticEnabled;
}
