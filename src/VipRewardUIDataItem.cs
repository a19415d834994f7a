/*
 * Plain data for the rewards at one level of a reward track. Each nested RewardItem carries the
 * game item, its ID, type and amount, a reward item, a claimed flag and icon sprites.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class VipRewardUIDataItem
{
    public EVipRewardType Type;
    public int Level;
    public string Name;
    /// <summary>
    /// Both lists start empty, so an entry without rewards or icons enumerates as empty rather than
    /// null.
    /// </summary>
    public List<RewardItem> RewardItems = new List<RewardItem>();

    public class RewardItem
    {
        public GCGameItemBase ItemBase;

        public string ItemID;
        public string ItemType;
        public int Amount;

        public VipRewardNonConsumable VipRewardItem;
        public bool IsClaimed;
        public List<Sprite> IconImages = new List<Sprite>();
    }
}
