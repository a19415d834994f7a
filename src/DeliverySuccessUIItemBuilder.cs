/*
 * Gathers everything the post-delivery screen shows in one call. Run results come from the
 * gameplay manager and the active work order, along with token and gold totals and the costs of
 * the next player level. It then decides whether the free loot box prompt appears. Each call
 * replaces the cached item with a new object and returns it.
 */
using System.Collections.Generic;
using AssetBundleManagement;
using UnityEngine;

public class DeliverySuccessUIItemBuilder : MonoBehaviour
{
    private DeliverySuccessUIDataItem m_deliverySuccessUIDataItem;

    public DeliverySuccessUIDataItem GetDeliverySuccessUIDataItem(UpgradeManager a_upgradeManager, GameConfigService a_gameConfigService, GamePlayerService a_gamePlayerService, LevelupRewardData a_levelupRewardData, StackManager a_stackManager, GamePlayManager a_gamePlayManager, CharacterData a_characterData, TutorialManager a_tutorialManager, GameBalanceService a_gameBalanceService, ShopManager a_shopManager)
    {
        m_deliverySuccessUIDataItem = new DeliverySuccessUIDataItem();

        m_deliverySuccessUIDataItem.IsLostPackageFound = a_gamePlayManager.IsLostPackageFound;

        m_deliverySuccessUIDataItem.IsSpecialPackageDelivered = a_gamePlayManager.IsSpecialPackageDelivered;
        m_deliverySuccessUIDataItem.IsSpecialPackageStack = a_stackManager.StillHasSpecialPackage();

        var l_workOrderData = a_gamePlayManager.GetActiveWorkOrder();
        // The character found by name is dereferenced directly, so the work order's character must
        // exist in the character data.
        m_deliverySuccessUIDataItem.CharacterSprite = a_characterData
            .GetCharacterByName(l_workOrderData.CharacterName)
            .Sprite;
        m_deliverySuccessUIDataItem.Stack = a_stackManager.GetStackByID(l_workOrderData.StackID);
        m_deliverySuccessUIDataItem.CoinTip = l_workOrderData.CoinTip;
        // The tip is removed once per package; for example 100 coins earned with a tip of 5 over 4
        // packages gives 80.
        m_deliverySuccessUIDataItem.CoinsEarnedMinusTip = a_gamePlayManager.CoinsEarnedAmount -
            (l_workOrderData.CoinTip * a_gamePlayManager.PackagesDeliveredAmount);
        m_deliverySuccessUIDataItem.IsExtraCoinsActive = a_gamePlayManager.IsExtraCoinsActive;
        m_deliverySuccessUIDataItem.PackagesDeliveredAmount = a_gamePlayManager.PackagesDeliveredAmount;

        m_deliverySuccessUIDataItem.TokensOwned = a_upgradeManager.GetTokensOwned();
        // The reward is looked up for the level after the current one, so the token and coin costs
        // are what the next level-up needs.
        int l_newPlayerLevel = a_gamePlayerService.Data.PlayerLevel + 1;
        AbstractLevelReward l_levelReward = a_levelupRewardData.GetLevelReward(l_newPlayerLevel);
        m_deliverySuccessUIDataItem.TokenCostPerType = l_levelReward.TokenCostPerType;
        // The same total tip is subtracted from the current gold balance as from the run earnings.
        m_deliverySuccessUIDataItem.GoldOwnedMinusTip = a_gameConfigService.GameItemConfig.GetNumConsumableOwned<GoldConsumable>() -
            (l_workOrderData.CoinTip * a_gamePlayManager.PackagesDeliveredAmount);
        m_deliverySuccessUIDataItem.GoldOwned = a_gameConfigService.GameItemConfig.GetNumConsumableOwned<GoldConsumable>();
        m_deliverySuccessUIDataItem.GoldCost = l_levelReward.CoinCost;
        m_deliverySuccessUIDataItem.PlayerLevel = a_gamePlayerService.Data.PlayerLevel;

        m_deliverySuccessUIDataItem.IsUpgradeReady = a_upgradeManager.IsUpgradeReady(l_levelReward);

        m_deliverySuccessUIDataItem.SpecialPackageType = a_tutorialManager.GetSpecialPackageType();
        var l_lootBoxTimer = new LootBoxTimer(a_gameBalanceService.Data.ShopLootboxUnlockTimeMinutes, a_gamePlayerService);
        // The prompt needs the loot box timer to be stopped and a player level above 1; after
        // that, no upgrade may be ready, no special package delivered and the free box not yet
        // seen. If the outer check passes but the inner one fails, the flag keeps the value a new
        // item starts with.
        if (!l_lootBoxTimer.IsActiveCounting() && a_gamePlayerService.GetPlayerLevel() > 1)
        {
            if (!m_deliverySuccessUIDataItem.IsUpgradeReady && !m_deliverySuccessUIDataItem.IsSpecialPackageDelivered &&
                !a_shopManager.FreeBoxSeen)
            {
                m_deliverySuccessUIDataItem.IsFreeLootBoxReady = true;
            }
        }
        else
        {
            m_deliverySuccessUIDataItem.IsFreeLootBoxReady = false;
        }

        return m_deliverySuccessUIDataItem;
    }
}
