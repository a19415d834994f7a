/*
 * Holds reward track data: level count, current level, VIP flag, and three reward tables keyed by
 * int, which a SortedDictionary enumerates in ascending key order.
 */
using System.Collections.Generic;
public class VipRewardUIDataContainer
{
    public int LevelCount;
    public int CurrentLevel;

    /// <summary>
    /// The tables start empty rather than null, so callers can add to or enumerate them straight
    /// away.
    /// </summary>
    public SortedDictionary<int, VipRewardUIDataItem> FreeRewards = new SortedDictionary<int, VipRewardUIDataItem>();
    public SortedDictionary<int, VipRewardUIDataItem> VipRewards = new SortedDictionary<int, VipRewardUIDataItem>();
    public SortedDictionary<int, VipRewardUIDataItem> DepotRewards = new SortedDictionary<int, VipRewardUIDataItem>();

    public bool IsVip;
}
