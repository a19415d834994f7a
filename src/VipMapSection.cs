using System.Collections.Generic;
using TMPro;
using UnityEngine;

/// <summary>
/// One level of the VIP track on the map: its free, VIP and depot rewards. A reward can be claimed
/// once the player has reached the level; VIP and depot rewards need the VIP pass too.
/// </summary>
public class VipMapSection : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI m_levelText;
    [SerializeField] private VipRewardDisplay m_freeReward;
    [SerializeField] private VipRewardDisplay m_vipReward;
    [SerializeField] private VipRewardDisplay m_depotReward;

    public void Populate(int a_level, VipRewardUIDataContainer a_container)
    {
        bool temp_isReached = a_level <= a_container.CurrentLevel;
        m_levelText.text = a_level.ToString();
        m_freeReward.Populate(GetReward(a_container.FreeRewards, a_level), temp_isReached);
        m_vipReward.Populate(GetReward(a_container.VipRewards, a_level), temp_isReached && a_container.IsVip);
        m_depotReward.Populate(GetReward(a_container.DepotRewards, a_level), temp_isReached && a_container.IsVip);
    }

    private VipRewardUIDataItem GetReward(SortedDictionary<int, VipRewardUIDataItem> a_rewards, int a_level)
    {
        VipRewardUIDataItem temp_reward;
        a_rewards.TryGetValue(a_level, out temp_reward);
        return temp_reward;
    }
}
