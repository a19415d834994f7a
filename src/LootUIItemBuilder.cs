/*
 * Converts a loot result into a LootUIDataItem. The display name is formatted with the consumable
 * amount, the amount text is built, and rarity and cosmetic type are taken from the item's
 * interfaces when it has them. The sprite is looked up by item ID in two dictionaries built lazily
 * on first use. The cosmetic sprites are resolved from the dynamic sprite repository for all
 * trails, toppers, wheels and skins, and the consumable sprites are copied from the consumable
 * data. Cosmetics are checked first, so an ID present in both gets the cosmetic sprite.
 */
using System.Collections.Generic;
using UnityEngine;

public class LootUIItemBuilder
{
    private readonly TrailsData m_trailsData;
    private readonly ToppersData m_toppersData;
    private readonly WheelsData m_wheelsData;
    private readonly SkinsData m_skinsData;
    private readonly ConsumableData m_consumableData;
    private readonly GameBalanceService m_gameBalanceService;
    private SpriteRepositoryController m_spriteRepositoryController;
    private Dictionary<string, Sprite> m_cosmeticSprites;
    private Dictionary<string, Sprite> m_consumableSprites;

    public LootUIItemBuilder(TrailsData a_trailsData, ToppersData a_toppersData, WheelsData a_wheelsData, SkinsData a_skinsData, ConsumableData a_consumableData, SpriteRepositoryController a_spriteRepositoryController)
    {
        m_gameBalanceService = ServiceLocator.GetService<GameBalanceService>();
        m_trailsData = a_trailsData;
        m_toppersData = a_toppersData;
        m_wheelsData = a_wheelsData;
        m_skinsData = a_skinsData;
        m_consumableData = a_consumableData;
        m_spriteRepositoryController = a_spriteRepositoryController;
    }

    /// <summary>
    /// The dictionary is built once, so cosmetic data changed afterwards is not picked up.
    /// </summary>
    private Dictionary<string, Sprite> CosmeticSprites
    {
        get
        {
            if (m_cosmeticSprites == null)
            {
                CreateSpriteDictionary();
            }

            return m_cosmeticSprites;
        }
    }

    private Dictionary<string, Sprite> ConsumableSprites
    {
        get
        {
            if (m_consumableSprites == null)
            {
                CreateConsumableSpriteDictionary();
            }

            return m_consumableSprites;
        }
    }

    public LootUIDataItem GetUIItem(LootResult a_itemResult)
    {
        var l_itemName = GetFormatItemName(a_itemResult.Item);
        var l_amountText = GetAmountText(a_itemResult.Item);
        var l_rareItem = a_itemResult.Item as IRarityItem;
        var l_cosmeticItem = a_itemResult.Item as ICosmeticItem;
        // Items that do not implement IRarityItem get Rarity.NONE, and likewise non-cosmetics get
        // CosmeticType.NONE.
        var l_itemRarity = l_rareItem != null ? l_rareItem.Rarity : Rarity.NONE;
        var l_cosmeticType = l_cosmeticItem != null ? l_cosmeticItem.CosmeticType : CosmeticType.NONE;
        var l_sprite = GetSpriteForItem(a_itemResult.Item);

        LootUIDataItem l_lootUiItemData = new LootUIDataItem
        {
            Name = l_itemName,
            AmountText = l_amountText,
            Description = a_itemResult.Item.Description,
            Sprite = l_sprite,
            Rarity = l_itemRarity,
            CosmeticType = l_cosmeticType,
            GameItem = a_itemResult.Item,
            HasAd = a_itemResult.HasAd,
            IsEquipped = false
        };

        return l_lootUiItemData;
    }

    private string GetFormatItemName(GCGameItemBase a_item)
    {
        string l_itemName = a_item.Name;

        GCConsumableGameItem l_rewardOwnable = a_item as GCConsumableGameItem;

        if (l_rewardOwnable != null)
        {
            // The item name is used as a format string; for example a name of "{0} Coins" with
            // Value 50 becomes "50 Coins". Non-consumable names are returned unchanged.
            l_itemName = string.Format(l_itemName, l_rewardOwnable.Value);
        }

        return l_itemName;
    }

    private string GetAmountText(GCGameItemBase a_item)
    {
        string l_amountText = string.Empty;

        GCConsumableGameItem l_rewardOwnable = a_item as GCConsumableGameItem;

        if (l_rewardOwnable != null)
        {
            // Gold and gems show a bare number, while other consumables get an "x" prefix, so
            // Value 3 becomes "x3"; non-consumables get an empty string.
            if (!(l_rewardOwnable is GoldConsumable) && !(l_rewardOwnable is GemConsumable))
            {
                l_amountText += "x";
            }
            
            l_amountText += l_rewardOwnable.Value;
        }

        return l_amountText;
    }

    private Sprite GetSpriteForItem(GCGameItemBase a_item)
    {
        // The sprite stays null when the ID is in neither dictionary.
        Sprite l_sprite = null;
         if (CosmeticSprites.ContainsKey(a_item.ID))
         {
             l_sprite = CosmeticSprites[a_item.ID];
         }
         else if (ConsumableSprites.ContainsKey(a_item.ID))
         {
             l_sprite = ConsumableSprites[a_item.ID];
         }

        return l_sprite;
    }

    private void CreateSpriteDictionary()
    {
        m_cosmeticSprites = new Dictionary<string, Sprite>();

        List<CosmeticItem> l_allCosmetics = new List<CosmeticItem>();
        l_allCosmetics.AddRange(m_trailsData.GetCosmeticItems());
        l_allCosmetics.AddRange(m_toppersData.GetCosmeticItems());
        l_allCosmetics.AddRange(m_wheelsData.GetCosmeticItems());
        l_allCosmetics.AddRange(m_skinsData.GetCosmeticItems());

        // Dictionary.Add throws ArgumentException if two cosmetics share an ID, unlike the
        // consumable dictionary, which skips duplicates.
        l_allCosmetics.ForEach(a_cosmeticItem => m_cosmeticSprites.Add(a_cosmeticItem.ID, m_spriteRepositoryController.GetSprite<DynamicSpriteRepository>(a_cosmeticItem.SpriteName)));
    }

    private void CreateConsumableSpriteDictionary()
    {
        m_consumableSprites = new Dictionary<string, Sprite>();

        for (int i = 0; i < m_consumableData.Consumables.Count; i++)
        {
            var l_consumable = m_consumableData.Consumables[i];

            // When several consumables share an ID, the first one's sprite is kept.
            if (!m_consumableSprites.ContainsKey(l_consumable.Reference.m_itemID))
            {
                // This copies the Sprite already stored on the consumable rather than resolving it
                // by name, so an unfilled sprite at build time is kept as null for that ID.
                m_consumableSprites.Add(l_consumable.Reference.m_itemID, l_consumable.Sprite);
            }
        }
    }
}
