using System.Collections.Generic;
using System.Linq;
using AssetBundleManagement;
using UnityEngine;

/// <summary>
/// Levelling the vehicle up: the next level's cost in gold and in each of the four upgrade tokens,
/// and whether the player holds enough of all of them.
/// </summary>
public class UpgradeManager : MonoBehaviour
{
    [SerializeField]
    private LevelupRewardData m_levelupRewardData;

    private GameConfigService m_gameConfigService;
    private GamePlayerService m_gamePlayerService;

    private void Awake()
    {
        m_gameConfigService = ServiceLocator.GetService<GameConfigService>();
        m_gamePlayerService = ServiceLocator.GetService<GamePlayerService>();
    }

    /// <summary>
    /// The upgrade item for the next player level. The asset vendor is not needed: every sprite
    /// comes from the sprite repositories.
    /// </summary>
    public UpgradeUIDataItem GetUpgradeItems(UpgradeUIItemBuilder a_upgradeUIItemBuilder, LocalisationData a_localisationData, AssetVendor a_assetVendor, SpriteRepositoryController a_spriteRepositoryController)
    {
        AbstractLevelReward temp_levelReward = GetNextLevelReward();
        return a_upgradeUIItemBuilder.GetUpgradeUIDataItem(temp_levelReward, GetTokensOwned(), GetGoldOwned(), IsUpgradeReady(temp_levelReward), a_localisationData, a_spriteRepositoryController);
    }

    /// <summary>
    /// Tokens owned in UpgradeType order: engine, handling, suspension, grip.
    /// </summary>
    public List<int> GetTokensOwned()
    {
        GameItemsConfig temp_items = m_gameConfigService.GameItemConfig;
        return new List<int>
        {
            temp_items.GetNumConsumableOwned<TokenEngineConsumable>(),
            temp_items.GetNumConsumableOwned<TokenHandlingConsumable>(),
            temp_items.GetNumConsumableOwned<TokenSuspensionConsumable>(),
            temp_items.GetNumConsumableOwned<TokenGripConsumable>()
        };
    }

    /// <summary>
    /// True when the gold and every token type cover the reward's cost; a null reward means the next
    /// level's.
    /// </summary>
    public bool IsUpgradeReady(AbstractLevelReward a_levelReward)
    {
        if (a_levelReward == null)
        {
            a_levelReward = GetNextLevelReward();
        }

        return GetGoldOwned() >= a_levelReward.CoinCost && GetTokensOwned().All(a_tokens => a_tokens >= a_levelReward.TokenCostPerType);
    }

    private AbstractLevelReward GetNextLevelReward()
    {
        return m_levelupRewardData.GetLevelReward(m_gamePlayerService.Data.PlayerLevel + 1);
    }

    private int GetGoldOwned()
    {
        return m_gameConfigService.GameItemConfig.GetNumConsumableOwned<GoldConsumable>();
    }
}
