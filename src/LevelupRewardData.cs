/*
 * Holds level-up reward lists of several kinds and answers two sorts of query. GetLevelReward
 * finds the reward unlocked at exactly one level through a dictionary merged from six typed lists
 * on first access. When no typed reward matches, it falls back to the default incremental reward,
 * which builds one for any level. The availability queries instead filter a single list for
 * entries whose Level is at or below the player's level.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[System.Serializable]
[CreateAssetMenu(fileName = "LevelupRewardData", menuName = "Data/LevelupRewardData")]
public class LevelupRewardData : ScriptableObject
{
    public List<EnvironmentLevelReward> EnvironmentLevelRewards;
    public List<OrderBoardSlotLevelReward> OrderBoardSlotLevelRewards;
    public List<BoosterLevelReward> BoosterLevelRewards;
    public List<CosmeticLevelReward> CosmeticLevelRewards;
    public List<BoosterMachineLevelReward> BoosterMachineLevelRewards;
    public List<GemLevelReward> GemLevelRewards;
    public DefaultIncrementalLevelReward DefaultIncrementalLevelRewards;

    private Dictionary<int, AbstractLevelReward> m_levelRewardDictionary;

    public Dictionary<int, AbstractLevelReward> LevelRewardDictionary
    {
        get
        {
            // The dictionary is built once and kept, so later edits to the lists are not reflected
            // in it.
            if (this.m_levelRewardDictionary == null)
            {
                this.CreateDictionary();
            }

            return this.m_levelRewardDictionary;
        }
    }

    public AbstractLevelReward GetLevelReward(int a_unlockLevel)
    {
        if (this.LevelRewardDictionary.ContainsKey(a_unlockLevel))
        {
            return this.LevelRewardDictionary[a_unlockLevel];
        }

        // Levels with no typed reward get a freshly built default reward.
        return this.DefaultIncrementalLevelRewards.GetLevelReward(a_unlockLevel);
    }

    public List<EnvironmentType> GetAvailableEnvironments(int a_playerLevel)
    {
        return this.GetRewardsByLevel<EnvironmentLevelReward>(a_playerLevel, this.EnvironmentLevelRewards).Select(a_reward => a_reward.Environment).ToList();
    }

    public List<BoosterLevelReward> GetAvailableBoosters(int a_playerLevel)
    {
        return this.GetRewardsByLevel(a_playerLevel, this.BoosterLevelRewards);
    }

    public bool IsBoosterMachineAvalable(int a_playerLevel)
    {
        return this.GetRewardsByLevel(a_playerLevel, BoosterMachineLevelRewards).Count > 0;
    }

    public List<CosmeticLevelReward> GetAvailableCosmetics(int a_playerLevel)
    {
        return this.GetRewardsByLevel(a_playerLevel, this.CosmeticLevelRewards);
    }

    public int GetNumAvailableSlots(int a_playerLevel)
    {
        // Counts slot rewards unlocked so far; with slots at levels 2 and 5, a player at level 4
        // gets 1.
        return this.GetRewardsByLevel(a_playerLevel, this.OrderBoardSlotLevelRewards).Count;
    }

    public OrderBoardSlotLevelReward GetSlotByIndex(int a_slotIndex)
    {
        for (int i = 0; i < OrderBoardSlotLevelRewards.Count; i++)
        {
            if (OrderBoardSlotLevelRewards[i].SlotIndex == a_slotIndex)
            {
                return OrderBoardSlotLevelRewards[i];
            }
        }

        // Returns null when no slot reward has the index; otherwise the first match in list order.
        return null;
    }

    private void CreateDictionary()
    {
        this.m_levelRewardDictionary = new Dictionary<int, AbstractLevelReward>();
        this.AddListToDictionary(this.BoosterLevelRewards);
        this.AddListToDictionary(this.CosmeticLevelRewards);
        this.AddListToDictionary(this.EnvironmentLevelRewards);
        this.AddListToDictionary(this.OrderBoardSlotLevelRewards);
        this.AddListToDictionary(this.BoosterMachineLevelRewards);
        this.AddListToDictionary(this.GemLevelRewards);
    }

    private void AddListToDictionary<T>(IList<T> a_list) where T : AbstractLevelReward
    {
        for (int i = 0; i < a_list.Count; i++)
        {
            // Skipping zero keeps default entries out of the exact-level lookup, though
            // GetRewardsByLevel still treats them as available at every non-negative player level.
            // Two rewards sharing a positive Level in any of the lists make Add throw
            // ArgumentException.
            if (a_list[i].Level > 0) //Zero means default reward
            { 
                this.m_levelRewardDictionary.Add(a_list[i].Level, a_list[i]);
            }
        }
    }

    private List<T> GetRewardsByLevel<T>(int a_playerLevel, List<T> a_rewardList) where T : AbstractLevelReward
    {
        return a_rewardList.Where(a_reward => a_reward.Level <= a_playerLevel).ToList();
    }
}
