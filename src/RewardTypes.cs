/*
 * Defines the reward records that level-up data lists, all sharing an unlock Level, costs, a
 * button sprite name and localized unlock texts. It also defines a default reward that computes
 * its costs for any level from a linear formula.
 */
using System;
using I2.Loc;

[Serializable]
public abstract class AbstractLevelReward
{
    public int Level;
    public int GemReward = 1;
    public int CoinCost;
    public int TokenCostPerType;
    public string ButtonSpriteName;

    public LocalizedString UnlocksAtText;
    public LocalizedString UnlockedText;
}

[Serializable]
public class BoosterLevelReward : AbstractLevelReward
{
    public BoosterType BoosterType;
}

[Serializable]
public class BoosterMachineLevelReward : AbstractLevelReward
{
   
}

[Serializable]
public class CosmeticLevelReward : AbstractLevelReward
{
    public CosmeticType CosmeticType;
    public Rarity Rarity;
}

[Serializable]
public class DefaultIncrementalLevelReward : AbstractLevelReward
{
    public GCGameItemReference GameItemReference;
    public int StartLevel;
    public int StartCoinCost;
    public int CoinCostPerLevel;
    public int StartTokenCost;
    public int LevelsPerTokenCost;

    public DefaultIncrementalLevelReward GetLevelReward(int a_level)
    {
        // Example: StartLevel 10, StartCoinCost 100, CoinCostPerLevel 20, StartTokenCost 1,
        // LevelsPerTokenCost 3 and level 17 give CoinCost 100 + 20*7 = 240 and TokenCostPerType 1
        // + 7/3 = 3 by integer division. A LevelsPerTokenCost of zero or less skips the division.
        // GemReward is not copied and keeps its default of 1.
        DefaultIncrementalLevelReward reward = new DefaultIncrementalLevelReward()
        {
            ButtonSpriteName = this.ButtonSpriteName,
            UnlocksAtText = this.UnlocksAtText,
            UnlockedText = this.UnlockedText,
            Level = a_level,
            CoinCost = StartCoinCost + (CoinCostPerLevel * (a_level - StartLevel)),
            TokenCostPerType = StartTokenCost + (LevelsPerTokenCost > 0 ? (a_level - StartLevel) / LevelsPerTokenCost : 0),
            GameItemReference = this.GameItemReference,
        };

        return reward;
    }
}
