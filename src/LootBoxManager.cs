using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Rolls a loot box's tables, grants what they give through the loot reward bundle, and keeps the
/// item behind a loot ad until the ad has been watched.
/// </summary>
public class LootBoxManager : MonoBehaviour
{
    /// <summary>
    /// The loot panel shows the items four at a time.
    /// </summary>
    private const int c_itemsPerBox = 4;

    private GameConfigService m_gameConfigService;
    private GamePlayerService m_gamePlayerService;
    private GCGameItemBase m_itemToUnlock;

    private void Awake()
    {
        m_gameConfigService = ServiceLocator.GetService<GameConfigService>();
        m_gamePlayerService = ServiceLocator.GetService<GamePlayerService>();
    }

    /// <summary>
    /// True when the user owns every non-consumable the box's tables can give.
    /// </summary>
    public bool IsEverythingOwned(LootBoxType a_lootBoxType, LootTableDataAsset a_lootTableDataAsset)
    {
        foreach (LootTableDataAsset.LootBoxTableRolls temp_rolls in a_lootTableDataAsset.LootBoxTables[a_lootBoxType].LootBoxTableRolls)
        {
            foreach (LootTable.LootTableItem temp_entry in a_lootTableDataAsset.ImportData(temp_rolls.LootBoxTableJson.text).Items)
            {
                GCGameItemBase temp_item = m_gameConfigService.GameItemConfig.GetItemData(temp_entry.ItemID);
                if (temp_item is GCNonConsumableGameItem && !m_gameConfigService.GameItemConfig.IsItemOwned(temp_item))
                {
                    return false;
                }
            }
        }

        return true;
    }

    /// <summary>
    /// The box's consumable item, from the game config's loot items; null for NONE.
    /// </summary>
    public GCGameItemReference GetGCGameItemRefByType(LootBoxType a_lootBoxType)
    {
        LootTypeItems temp_lootItems = m_gameConfigService.GameConfig.LootTypeItems;

        switch (a_lootBoxType)
        {
            case LootBoxType.FREE_BOX: return temp_lootItems.FreeBox;
            case LootBoxType.LOST_BOX: return temp_lootItems.LostBox;
            case LootBoxType.SPECIAL_DELIVERY: return temp_lootItems.SpecialDelivery;
            case LootBoxType.MECHANICS_TOOLBOX: return temp_lootItems.MechanicsToolbox;
            case LootBoxType.DECORATORS_TOOLBOX: return temp_lootItems.DecoratorsToolbox;
            case LootBoxType.PILE_BOXES: return temp_lootItems.PileOfBoxes;
            case LootBoxType.STACK_BOXES: return temp_lootItems.StackOfBoxes;
            case LootBoxType.MOUNTAIN_BOXES: return temp_lootItems.MountainOfBoxes;
            case LootBoxType.TUTORIAL_BOX: return temp_lootItems.TutorialBox;
            case LootBoxType.TUTORIAL_BOX_2: return temp_lootItems.TutorialBox2;
            case LootBoxType.GOLD_BOX: return temp_lootItems.GoldBox;
        }

        return null;
    }

    /// <summary>
    /// Rolls each of the box's tables its roll amount of times, each roll picking by weight among
    /// the items it may give: a non-consumable is left out once owned or already rolled, and a
    /// cosmetic also until the player's level unlocks its type and rarity. A roll with nothing left
    /// gives nothing, and the results are cut to a multiple of four.
    /// </summary>
    public List<LootResult> GetLootItems(LootBoxType a_lootBoxType, LootTableDataAsset a_lootTableDataAsset, LevelupRewardData a_levelupRewardData)
    {
        List<LootResult> temp_results = new List<LootResult>();
        List<CosmeticLevelReward> temp_unlockedCosmetics = a_levelupRewardData.GetAvailableCosmetics(m_gamePlayerService.GetPlayerLevel());

        foreach (LootTableDataAsset.LootBoxTableRolls temp_rolls in a_lootTableDataAsset.LootBoxTables[a_lootBoxType].LootBoxTableRolls)
        {
            LootTable temp_table = a_lootTableDataAsset.ImportData(temp_rolls.LootBoxTableJson.text);

            for (int i = 0; i < temp_rolls.LootBoxRollAmount; i++)
            {
                List<LootTable.LootTableItem> temp_entries = temp_table.Items.FindAll(a_entry => CanDrop(m_gameConfigService.GameItemConfig.GetItemData(a_entry.ItemID), temp_results, temp_unlockedCosmetics));
                int temp_roll = Random.Range(0, temp_entries.Sum(a_entry => a_entry.Weight));

                foreach (LootTable.LootTableItem temp_entry in temp_entries)
                {
                    if (temp_roll < temp_entry.Weight)
                    {
                        temp_results.Add(new LootResult { Item = m_gameConfigService.GameItemConfig.GetItemData(temp_entry.ItemID), HasAd = temp_table.HasAd });
                        break;
                    }
                    temp_roll -= temp_entry.Weight;
                }
            }
        }

        temp_results.RemoveRange(temp_results.Count - temp_results.Count % c_itemsPerBox, temp_results.Count % c_itemsPerBox);
        return temp_results;
    }

    /// <summary>
    /// Grants, in one loot reward bundle, the results that are not behind an ad.
    /// </summary>
    public void BundleAndPurchaseItems(List<LootResult> a_lootResults, LootBoxType a_lootBoxType)
    {
        GrantItems(a_lootResults.FindAll(a_result => !a_result.HasAd).ConvertAll(a_result => a_result.Item), a_lootBoxType.ToString());
    }

    public LootUIDataContainer GetUIDataContainer(List<LootResult> a_lootResults, LootUIItemBuilder a_lootUIItemBuilder, LootBoxType a_lootBoxType, LootTableDataAsset a_lootTableDataAsset, SpriteRepositoryController a_spriteRepositoryController)
    {
        LootTableDataAsset.LootBoxTableData temp_boxData = a_lootTableDataAsset.LootBoxTables[a_lootBoxType];

        return new LootUIDataContainer
        {
            ClosedBoxSprite = a_spriteRepositoryController.GetSprite<DynamicSpriteRepository>(temp_boxData.LootBoxClosedSpriteName),
            OpenBoxSprite = a_spriteRepositoryController.GetSprite<DynamicSpriteRepository>(temp_boxData.LootBoxOpenSpriteName),
            HasAd = temp_boxData.HasAd,
            DataItems = a_lootResults.ConvertAll(a_lootUIItemBuilder.GetUIItem)
        };
    }

    /// <summary>
    /// Kept until the loot ad completes and UnlockItem grants it.
    /// </summary>
    public void SetItemToUnlock(GCGameItemBase a_item)
    {
        m_itemToUnlock = a_item;
    }

    public void UnlockItem()
    {
        GrantItems(new List<GCGameItemBase> { m_itemToUnlock }, "double_loot");
    }

    private bool CanDrop(GCGameItemBase a_item, List<LootResult> a_results, List<CosmeticLevelReward> a_unlockedCosmetics)
    {
        if (!(a_item is GCNonConsumableGameItem))
        {
            return true;
        }

        ICosmeticItem temp_cosmetic = a_item as ICosmeticItem;
        return !m_gameConfigService.GameItemConfig.IsItemOwned(a_item) && !a_results.Exists(a_result => a_result.Item == a_item)
            && (temp_cosmetic == null || a_unlockedCosmetics.Exists(a_reward => a_reward.CosmeticType == temp_cosmetic.CosmeticType && a_reward.Rarity == ((IRarityItem)a_item).Rarity));
    }

    /// <summary>
    /// The bundle is bought without adding itself, so only the items it bundles are given, free.
    /// </summary>
    private void GrantItems(List<GCGameItemBase> a_items, string a_origin)
    {
        RewardConsumable temp_reward = (RewardConsumable)m_gameConfigService.GameItemConfig.GetItemData(m_gameConfigService.GameConfig.LootRewardBundleItem.m_itemID);
        temp_reward.AddBundledItems(a_items);
        temp_reward.Origin = a_origin;
        m_gameConfigService.GameItemConfig.PurchaseItem(temp_reward, null, 1, true, false, false, Origin.NONE);
    }
}
