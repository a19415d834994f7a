using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Fills the upgrade screen's item from a level reward and what the player holds.
/// </summary>
public class UpgradeUIItemBuilder : MonoBehaviour
{
    [SerializeField]
    private string m_toolboxButtonSpriteName;

    [SerializeField]
    private string m_paintboxButtonSpriteName;

    private GameConfigService m_gameConfigService;

    private void Awake()
    {
        m_gameConfigService = ServiceLocator.GetService<GameConfigService>();
    }

    /// <summary>
    /// The top text is what the level unlocks, the bottom text the level; the loot gem cost is the
    /// mechanics toolbox's first soft currency cost.
    /// </summary>
    public UpgradeUIDataItem GetUpgradeUIDataItem(AbstractLevelReward a_levelReward, List<int> a_tokensOwned, int a_goldOwned, bool a_isUpgradeReady, LocalisationData a_localisationData, SpriteRepositoryController a_spriteRepositoryController)
    {
        string temp_toolboxID = m_gameConfigService.GameConfig.LootTypeItems.MechanicsToolbox.m_itemID;

        return new UpgradeUIDataItem
        {
            TokensOwned = a_tokensOwned,
            TokenCostPerType = a_levelReward.TokenCostPerType,
            GoldOwned = a_goldOwned,
            GoldCost = a_levelReward.CoinCost,
            UnlockLevel = a_levelReward.Level,
            TopButtonText = a_levelReward.UnlockedText,
            BottomButtonText = string.Format(a_localisationData.LevelValue, a_levelReward.Level),
            ButtonSprite = a_spriteRepositoryController.GetSprite<DynamicSpriteRepository>(a_levelReward.ButtonSpriteName),
            IsUpgradeReady = a_isUpgradeReady,
            LootGemCost = m_gameConfigService.GameItemConfig.GetItemData(temp_toolboxID).SoftCurrencyCost[0],
            ToolboxButtonSprite = a_spriteRepositoryController.GetSprite<DynamicSpriteRepository>(m_toolboxButtonSpriteName),
            PaintboxButtonSprite = a_spriteRepositoryController.GetSprite<DynamicSpriteRepository>(m_paintboxButtonSpriteName)
        };
    }
}
