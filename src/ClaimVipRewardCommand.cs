/*
 * Claims a VIP reward. A null reward is ignored. Otherwise, a loot box reward first triggers a
 * loot box opening with VIP origin, then the reward's VipRewardNonConsumable is purchased with no
 * result callback.
 */
using PriraRen.Skeleton;

public class ClaimVipRewardCommand : AbstractCommand
{
    private GameConfigService m_gameConfigService;
    /// <summary>
    /// Compared with the reward's ItemType to detect loot box rewards.
    /// </summary>
    private string m_lootboxConsumable = "LootBoxConsumable";

    public ClaimVipRewardCommand(string a_targetMessage, DependencyContainer a_dependancyContainer) : base(a_targetMessage, a_dependancyContainer)
    {
        m_gameConfigService = m_dependancyContainer.Get<GameConfigService>();
    }

    protected override void Execute(object[] a_data)
    {
        VipRewardUIDataItem.RewardItem reward = (VipRewardUIDataItem.RewardItem)a_data[0];
        if (reward != null)
        {
            VipRewardNonConsumable item = reward.VipRewardItem;

            CheckForLootBoxes(reward);

            m_gameConfigService.GameItemConfig.PurchaseNonConsumableItem(item, null, true, true, false);
        }
    }

    /// <summary>
    /// Returns true only when ItemType equals "LootBoxConsumable". In that case ItemBase's Type
    /// picks the box to open. Execute ignores the return value.
    /// </summary>
    private bool CheckForLootBoxes(VipRewardUIDataItem.RewardItem a_reward)
    {
        bool l_isLootBox = false;
        LootBoxType l_boxType = LootBoxType.FREE_BOX;

        if (a_reward.ItemType == m_lootboxConsumable)
        {
            // Cast through object, so ItemBase must really be a LootBoxConsumable or the cast
            // throws.
            LootBoxConsumable l_lootboxConsumable = (LootBoxConsumable)(object)a_reward.ItemBase;
            l_boxType = l_lootboxConsumable.Type;
            l_isLootBox = true;
        }

        if (l_isLootBox)
        {
            m_messageService.Send("ON_OPEN_LOOT_BOX_PRESSED", l_boxType, Origin.VIP);
            return true;
        }

        return false;
    }
}
