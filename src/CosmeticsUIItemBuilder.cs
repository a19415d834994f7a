/*
 * Builds the UI model for one cosmetic group, meaning one type and one rarity. It first finds the
 * level at which that group unlocks, then keeps only the supplied items of the requested rarity
 * whose game item is included in the game. Each kept item is filled with its equip state,
 * ownership, sprite and colour. The items are sorted by display order, the owned count decides
 * whether the set is complete, and only a complete set consults the tap-to-unlock records. The
 * config service is fetched in Awake, so building relies on Awake having run first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class CosmeticsUIItemBuilder : MonoBehaviour
{
    private GameConfigService m_gameConfigService;

    private void Awake ()
    {
        m_gameConfigService = ServiceLocator.GetService<GameConfigService> ();
    }

    public CosmeticsGroupUIDataItem GetCosmeticUIDataItems (
        List<CosmeticItem> a_items,
        CosmeticType a_type,
        Rarity a_rarity,
        LocalisationData a_localisationData,
        CosmeticsUILibrary a_cosmeticUILibrary,
        SpriteRepositoryController a_cosmeticsSpriteRepository,
        LevelupRewardData a_levelupRewardData,
        int a_playerLevel,
        List<TapToUnlockData> a_tapToUnlockData)
    {
        CosmeticsGroupUIDataItem cosmeticsGroupUIDataItem = new CosmeticsGroupUIDataItem
        {
            CosmeticUIData = new List<CosmeticsUIDataItem>()
        };
        Tuple<int, bool> unlockLevelRequirements = CheckIfCosmeticCatergoryUnlocked(a_levelupRewardData, a_playerLevel,a_rarity, a_type);

        // The array is indexed by the rarity's integer value, so a rarity outside 0 to 7 throws
        // IndexOutOfRangeException.
        string[] l_localisationText = { a_localisationData.Rarity_0, a_localisationData.Rarity_1, a_localisationData.Rarity_2, a_localisationData.Rarity_3, a_localisationData.Rarity_4, a_localisationData.Rarity_5, a_localisationData.Rarity_6, a_localisationData.Rarity_7};
        
        cosmeticsGroupUIDataItem.RarityString = l_localisationText[(int) a_rarity];
        cosmeticsGroupUIDataItem.Rarity = a_rarity;
        cosmeticsGroupUIDataItem.BackgroundSprite = a_cosmeticUILibrary.GetBackgroundSpriteByRarity (a_rarity);
        cosmeticsGroupUIDataItem.BonusCosmeticBackgroundSprite = a_cosmeticUILibrary.BonusCosmeticsBackgroundSprite;


        // An unlocked group maps to LockState value 1 and a locked one to value 3, so these casts
        // depend on the enum's numbering.
        cosmeticsGroupUIDataItem.LockState = (LockState)(unlockLevelRequirements.Item2 ? 1 : 3);
        cosmeticsGroupUIDataItem.LockedSprite = a_cosmeticUILibrary.LockedSprite;
	    // This is -1 when no level reward matches the type and rarity.
	    cosmeticsGroupUIDataItem.UnlockLevel = unlockLevelRequirements.Item1;

        int l_ownedCounter = 0;
        foreach (var cosmeticItem in a_items)
        {
            // CosmeticItem.Rarity is an int, so the enum is cast before comparing.
            if (cosmeticItem.Rarity != (int) a_rarity)
            {
                continue;
            }
            
            // The direct cast throws InvalidCastException if the item data is not a
            // non-consumable.
            var gameItem = (GCNonConsumableGameItem) m_gameConfigService.GameItemConfig.GetItemData(cosmeticItem.ID);
            
            if (gameItem.IsIncludedInGame)
            {
                var item = new CosmeticsUIDataItem
                {
                    GameItem = gameItem
                };
                item.IsEquipped = m_gameConfigService.GameItemConfig.IsItemEquiped (item.GameItem);
                item.CosmeticType = a_type;
                item.ItemID = cosmeticItem.ID;
                item.Sprite = a_cosmeticsSpriteRepository.GetSprite<DynamicSpriteRepository>(cosmeticItem.SpriteName);
                item.isOwned = m_gameConfigService.GameItemConfig.IsItemOwned(cosmeticItem.ID);
                if (item.isOwned)
                {
                    l_ownedCounter++;
                }
                item.Color = item.isOwned ? a_cosmeticUILibrary.UnlockedColor : a_cosmeticUILibrary.LockedColor;
                cosmeticsGroupUIDataItem.CosmeticUIData.Add (item);
            }
        }

        cosmeticsGroupUIDataItem.CosmeticUIData = cosmeticsGroupUIDataItem.CosmeticUIData
            .OrderBy (x => x.GameItem.DisplayOrder)
            .ToList ();

        // Only included items of this rarity are counted, so excluded items never help complete a
        // set.
        if (l_ownedCounter >= GameConstants.COSMETICS_PER_GROUP)
        {
            cosmeticsGroupUIDataItem.isSetComplete = true;
        }
        else
        {
            cosmeticsGroupUIDataItem.isSetComplete = false;
        }

        if (cosmeticsGroupUIDataItem.isSetComplete)
        {
            foreach (var tapToUnlockData in a_tapToUnlockData)
            {
                if (tapToUnlockData.CosmeticType == a_type && tapToUnlockData.Rarity == a_rarity)
                {
                    // The flag is true only while the bonus has not been tapped; if several
                    // records match, the last one wins, and with none it keeps its default.
                    cosmeticsGroupUIDataItem.isTapToUnlockBonusCosmeticEnabled = tapToUnlockData.TapToUnlockPressed ? false : true;
                }
            }
        }

        return cosmeticsGroupUIDataItem;
    }

    /// <summary>
    /// Returns the first matching reward's level and whether the player has reached it. For
    /// example, a reward at level 5 gives (5, true) for player level 5 and (5, false) for level 4;
    /// with no match it returns (-1, false).
    /// </summary>
    private Tuple<int,bool> CheckIfCosmeticCatergoryUnlocked(LevelupRewardData a_levelupRewardData,int a_playerLevel, Rarity a_rarity, CosmeticType a_type)
    {
        List<CosmeticLevelReward> l_CosmeticlevelRewardData =  a_levelupRewardData.CosmeticLevelRewards;

        bool l_isUnlocked = false;
        int l_unlockedLevel = -1;

        foreach (var levelRewardData in l_CosmeticlevelRewardData)
        {
            if (levelRewardData.CosmeticType == a_type && levelRewardData.Rarity == a_rarity)
            {
                if (levelRewardData.Level <= a_playerLevel)
                {
                    l_isUnlocked = true;
                }

                l_unlockedLevel = levelRewardData.Level;
                
                // Stopping here means only the first matching reward entry is used.
                break;
            }
        }

        return new Tuple<int, bool>(l_unlockedLevel, l_isUnlocked);

    }
}
