using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Builds the VIP track from the VipRewardNonConsumable items: the free, VIP and depot rewards of
/// each level, claimed once owned, against the player's level and VIP pass.
/// </summary>
public class VipRewardUIItemBuilder : MonoBehaviour
{
    /// <summary>
    /// The depot's image until a depot reward is owned.
    /// </summary>
    [SerializeField]
    private string m_defaultDepotImageName;

    private GameConfigService m_gameConfigService;

    private void Awake()
    {
        m_gameConfigService = ServiceLocator.GetService<GameConfigService>();
    }

    /// <summary>
    /// LevelCount is the highest reward level; CurrentLevel is the player's level.
    /// </summary>
    public VipRewardUIDataContainer GetVipRewardUIDataContainer(SpriteRepositoryController a_spriteRepositoryController)
    {
        GameItemsConfig temp_itemsConfig = m_gameConfigService.GameItemConfig;
        VipRewardUIDataContainer temp_container = new VipRewardUIDataContainer();
        temp_container.CurrentLevel = ServiceLocator.GetService<GamePlayerService>().Data.PlayerLevel;
        temp_container.IsVip = temp_itemsConfig.IsItemOwned(m_gameConfigService.GameConfig.NonConsumables.VipPass.m_itemID);
        // Indexed by EVipRewardType: Free, Vip, Depot.
        SortedDictionary<int, VipRewardUIDataItem>[] temp_tracks = { temp_container.FreeRewards, temp_container.VipRewards, temp_container.DepotRewards };

        foreach (VipRewardNonConsumable temp_reward in GetVipRewards())
        {
            SortedDictionary<int, VipRewardUIDataItem> temp_track = temp_tracks[(int)temp_reward.VipRewardType];
            VipRewardUIDataItem temp_dataItem;
            if (!temp_track.TryGetValue(temp_reward.Level, out temp_dataItem))
            {
                temp_dataItem = new VipRewardUIDataItem { Type = temp_reward.VipRewardType, Level = temp_reward.Level, Name = temp_reward.Name };
                temp_track.Add(temp_reward.Level, temp_dataItem);
            }

            temp_dataItem.RewardItems.Add(GetRewardItem(temp_reward, temp_itemsConfig, a_spriteRepositoryController));
            temp_container.LevelCount = System.Math.Max(temp_container.LevelCount, temp_reward.Level);
        }

        return temp_container;
    }

    /// <summary>
    /// The first image of the highest owned depot reward.
    /// </summary>
    public string GetCurrentDepotImageName()
    {
        VipRewardNonConsumable temp_depot = GetVipRewards()
            .Where(a_reward => a_reward.VipRewardType == EVipRewardType.Depot && m_gameConfigService.GameItemConfig.IsItemOwned(a_reward))
            .OrderBy(a_reward => a_reward.Level)
            .LastOrDefault();

        return temp_depot == null ? m_defaultDepotImageName : temp_depot.IconImageNames[0];
    }

    private IEnumerable<VipRewardNonConsumable> GetVipRewards()
    {
        return m_gameConfigService.GameItemConfig.GameItemsDataList.OfType<VipRewardNonConsumable>().Where(a_reward => a_reward.IsIncludedInGame);
    }

    /// <summary>
    /// The reward shows the first item it bundles; the amount is how many of it the bundle gives,
    /// times the value of a consumable.
    /// </summary>
    private VipRewardUIDataItem.RewardItem GetRewardItem(VipRewardNonConsumable a_reward, GameItemsConfig a_itemsConfig, SpriteRepositoryController a_spriteRepositoryController)
    {
        GCGameItemBase temp_item = a_itemsConfig.GetItemData(a_reward.BundledItemsData[0].m_itemID);
        GCConsumableGameItem temp_consumable = temp_item as GCConsumableGameItem;

        return new VipRewardUIDataItem.RewardItem
        {
            ItemBase = temp_item,
            ItemID = temp_item.ID,
            ItemType = temp_item.ItemType,
            Amount = a_reward.BundledItemsData.Count(a_bundled => a_bundled.m_itemID == temp_item.ID) * (temp_consumable != null ? temp_consumable.Value : 1),
            VipRewardItem = a_reward,
            IsClaimed = a_itemsConfig.IsItemOwned(a_reward),
            IconImages = a_reward.IconImageNames.ConvertAll(a_name => a_spriteRepositoryController.GetSprite<DynamicSpriteRepository>(a_name))
        };
    }
}
