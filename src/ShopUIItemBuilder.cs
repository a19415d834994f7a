/*
 * Turns each shop config's item list into the card data of one shop tab: offers, non-consumables,
 * gems, coins or loot boxes. All five public methods pass through GetShopUIItems, which reads the
 * config's items and fills each card from the item, its ShopData entry, its cost, its banner label
 * and the amounts it grants. The public methods differ only in what they do with that list
 * afterwards: owned non-consumables are filtered out, and loot boxes have their description
 * rewritten. Gem, coin and loot lists use the service cached in Awake, while offers and
 * non-consumables use the one passed in.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Builds the shop's cards: the items of each shop config joined by ID to their ShopData entry
/// (card type, banner, icon). Every configured item gets a card on every call, since ShopPanel
/// makes its cards once; only owned non-consumables drop out.
/// </summary>
public class ShopUIItemBuilder : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so calling GetGemItems, GetCoinItems or GetLootItems before Awake has run
    /// dereferences null.
    /// </summary>
    private GameConfigService m_gameConfigService;

    private void Awake()
    {
        m_gameConfigService = ServiceLocator.GetService<GameConfigService>();
    }

    public List<ShopUIDataItem> GetOfferItems(ShopData a_shopData, GameConfigService a_gameConfigService, LocalisationData a_localisationData)
    {
        return GetShopUIItems(a_shopData, a_gameConfigService, a_gameConfigService.GameConfig.OfferItems, a_localisationData);
    }

    public List<ShopUIDataItem> GetNonConsumableItems(ShopData a_shopData, GameConfigService a_gameConfigService, LocalisationData a_localisationData)
    {
        // The filter runs after every card is built and keeps the config's order.
        return GetShopUIItems(a_shopData, a_gameConfigService, a_gameConfigService.GameConfig.NonConsumableItems, a_localisationData)
            .FindAll(a_uiItem => !a_gameConfigService.GameItemConfig.IsItemOwned(a_uiItem.GCGameItem));
    }

    public List<ShopUIDataItem> GetGemItems(ShopData a_shopData, LocalisationData a_localisationData)
    {
        return GetShopUIItems(a_shopData, m_gameConfigService, m_gameConfigService.GameConfig.GemItems, a_localisationData);
    }

    public List<ShopUIDataItem> GetCoinItems(ShopData a_shopData, LocalisationData a_localisationData)
    {
        return GetShopUIItems(a_shopData, m_gameConfigService, m_gameConfigService.GameConfig.CoinItems, a_localisationData);
    }

    /// <summary>
    /// A box's description is the number of items its tables roll.
    /// </summary>
    public List<ShopUIDataItem> GetLootItems(ShopData a_shopData, LocalisationData a_localisationData, LootTableDataAsset a_lootTableDataAsset)
    {
        List<ShopUIDataItem> temp_uiItems = GetShopUIItems(a_shopData, m_gameConfigService, m_gameConfigService.GameConfig.LootItems, a_localisationData);

        foreach (ShopUIDataItem temp_uiItem in temp_uiItems)
        {
            // Every item in the loot shop config must be a LootBoxConsumable, since any other type
            // makes this cast throw.
            LootBoxType temp_boxType = ((LootBoxConsumable)temp_uiItem.GCGameItem).Type;
            // Sums the roll amounts of that box type's table, so rolls of 2 and 3 give 5 and a
            // description of "5 " followed by the localised Items word. A box type with no table
            // throws on this dictionary lookup.
            int temp_rolls = a_lootTableDataAsset.LootBoxTables[temp_boxType].LootBoxTableRolls.Sum(a_rolls => a_rolls.LootBoxRollAmount);
            temp_uiItem.Description = temp_rolls + " " + a_localisationData.Items;
        }

        return temp_uiItems;
    }

    private List<ShopUIDataItem> GetShopUIItems(ShopData a_shopData, GameConfigService a_gameConfigService, GCShopConfigReference a_shopConfig, LocalisationData a_localisationData)
    {
        List<ShopUIDataItem> temp_uiItems = new List<ShopUIDataItem>();

        foreach (GCGameItemBase temp_item in a_gameConfigService.GameItemConfig.GetShopItems<GCGameItemBase>(a_shopConfig.m_configID))
        {
            // Find gives null for an item without a ShopData entry of the same ID, and the
            // initialiser below then throws, so each configured item needs an entry.
            ShopDataItem temp_shopDataItem = a_shopData.ShopDataItems.Find(a_entry => a_entry.ID == temp_item.ID);
            // Discount and BannerValue both take the entry's BonusLabelValue.
            ShopUIDataItem temp_uiItem = new ShopUIDataItem
            {
                GCGameItem = temp_item,
                ShopItemType = (ShopItemType)temp_shopDataItem.ShopItemType,
                Icon = temp_shopDataItem.Icon,
                SpriteName = temp_shopDataItem.SpriteName,
                Title = temp_item.Name,
                Description = temp_item.Description,
                Cost = GetCost(temp_item, a_gameConfigService, a_localisationData),
                Discount = temp_shopDataItem.BonusLabelValue,
                BannerTitle = GetBannerTitle((ShopBonusLabel)temp_shopDataItem.ShopBonusLabel, a_localisationData),
                BannerValue = temp_shopDataItem.BonusLabelValue
            };
            // Adds the item's own amounts and, recursively, those of everything it bundles.
            AddAmounts(temp_uiItem, temp_item, a_gameConfigService);
            temp_uiItems.Add(temp_uiItem);
        }

        return temp_uiItems;
    }

    /// <summary>
    /// The store's price for a store item, else the first soft-currency cost; an item with no cost
    /// (the free box) is got by watching an ad.
    /// </summary>
    private string GetCost(GCGameItemBase a_item, GameConfigService a_gameConfigService, LocalisationData a_localisationData)
    {
        // A hard-currency item or one with a store product ID shows the store's price string.
        if (a_item.CurrencyType == GameItemsConfig.CurrencyType.HARD_CURRENCY || !string.IsNullOrEmpty(a_item.IAPProductID))
        {
            return a_gameConfigService.GameItemConfig.GetIAPProductPriceString(a_item);
        }

        // With soft costs of 500 and 20, the card shows "500".
        return a_item.SoftCurrencyCost.Count > 0 ? a_item.SoftCurrencyCost[0].ToString() : a_localisationData.WatchAd;
    }

    private string GetBannerTitle(ShopBonusLabel a_bonusLabel, LocalisationData a_localisationData)
    {
        switch (a_bonusLabel)
        {
            case ShopBonusLabel.POPULAR: return a_localisationData.MostPopular;
            case ShopBonusLabel.BEST_VALUE: return a_localisationData.BestValue;
        }

        // Any other label gives an empty title.
        return string.Empty;
    }

    /// <summary>
    /// Adds the currencies and tokens the item gives, its own value and that of each item it
    /// bundles.
    /// </summary>
    private void AddAmounts(ShopUIDataItem a_uiItem, GCGameItemBase a_item, GameConfigService a_gameConfigService)
    {
        GCConsumableGameItem temp_consumable = a_item as GCConsumableGameItem;
        // A non-consumable grants nothing itself but still passes its bundled items' amounts on.
        int temp_value = temp_consumable == null ? 0 : temp_consumable.Value;

        // Only the first matching type in this chain receives the value.
        if (a_item is GoldConsumable) a_uiItem.GoldAmount += temp_value;
        else if (a_item is GemConsumable) a_uiItem.GemsAmount += temp_value;
        else if (a_item is TokenEngineConsumable) a_uiItem.EngineTokenAmount += temp_value;
        else if (a_item is TokenHandlingConsumable) a_uiItem.HandlingTokenAmount += temp_value;
        else if (a_item is TokenSuspensionConsumable) a_uiItem.SuspensionTokenAmount += temp_value;
        else if (a_item is TokenGripConsumable) a_uiItem.GripTokenAmount += temp_value;
        else if (a_item is BoosterTokenConsumable) a_uiItem.BoostersTokenAmount += temp_value;

        foreach (GCGameItemBase.BundledItemData temp_bundledItem in a_item.BundledItemsData)
        {
            // Each bundled ID is looked up and added in turn. For example, a pack worth 0 that
            // bundles gold worth 1000 and gems worth 50 ends with GoldAmount 1000 and GemsAmount
            // 50, and an ID listed twice adds twice.
            AddAmounts(a_uiItem, a_gameConfigService.GameItemConfig.GetItemData(temp_bundledItem.m_itemID), a_gameConfigService);
        }
    }
}
