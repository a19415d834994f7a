/*
 * Plain data giving an upgrade group's lock state and the level at which it unlocks.
 */
using UnityEngine;

public class UpgradeGroupUIDataItem
{
  public LockState LockState;
  public int UnlockLevel;
}
