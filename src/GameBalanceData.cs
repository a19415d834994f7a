using UnityEngine;
using System.Linq;
using I2.Loc;

using System;
using System.Collections.Generic;

/// <summary>
/// Scriptable Object that contains information about the game balance, such as currency values, times for upgrades etc.
/// </summary>
[Serializable]
[CreateAssetMenu(fileName = "GameBalanceData", menuName = "Data/GameBalanceData")]
public class GameBalanceData : ScriptableObject
{
    /// <summary>
    /// List of times to wait before being able to recive a new job.
    /// </summary>
    [Header("Timer Waiting Times Per Level")]
    public List<OrderBoardTimerUIData> OrderboardTimerUIData;

    /// <summary>
    /// Durations are in seconds. Forces are 2D vectors with x horizontal and y vertical.
    /// </summary>
    [Header("Booster Settings")]
    public float MonsterMiniDurationSeconds = 5;
    public float JumpDurationSeconds = 2;
    public Vector2 JumpForce = new Vector2(1, 50);
    public float GlideGravity = 1.62f;
    public float GlideDurationSeconds = 4;
    public float StackFreezeDurationSeconds = 5;
    public float TurboBoostDurationSeconds = 2.3f;
    public Vector2 TurboBoostForce = new Vector2(600, 900);
    public float BalloonStackDurationSeconds = 7;

    /// <summary>
    /// Booster Machine settings
    /// </summary>
    [Header("Booster Machine Settings")]
    public int GemCostToPurchasePowerup = 1;
    public int TokenCostToPurchasePowerup = 1;
    public int AdvertCostToPurchasePowerup = 1;
    public int ShowPowerUpsLevel = 3;

    /// <summary>
    /// Booster Token Regeneration
    /// </summary>
    [Header("Booster Token Settings")]
    public int StartingBoosterTokens = 3;
    public int MaxBoosterTokens = 3;
    /// <summary>
    /// Counted in minutes, unlike the other timers here, which are in seconds.
    /// </summary>
    public int TimeTillNewBoosterToken = 5; // Minutes

    /// <summary>
    /// Game Over Screen
    /// </summary>
    [Header("Game Over Settings")]
    public int GemCostToSavePowerups = 1;
    public int AdvertCostToSavePowerups = 1;
    
    /// <summary>
    /// Order Board
    /// </summary>
    [Header("Order Board Settings")]
    public int TimeToWaitTillNewWorkOrderInSeconds = 5;
    public int GemCostToSkipTimer = 1;
    public int AdvertCostToSkipTimer = 1;
	

    /// <summary>
    /// Lost box challenge
    /// </summary>
    [Header("Lost Box Challenge")]
    public int LostBoxChallengeAmount = 9;
    public int LostBoxChallengeUnlockTimeSeconds = 60;
    [Range(0, 1)]
    public float LostBoxChallengeSpawnChancePercentage = 0.5f;

    [Header("Shop")]
    public int ShopLootboxUnlockTimeMinutes = 240;

    [Header("Special Packages")]
    public int SpecialPackageCompletedRunCount = 3;

    [Header("Loot Boxes")]
    [Range(0, 1)]
    public float LootboxModifiedWeightingStrength = 0.7f;

    /// <summary>
    /// Maps a level to the wait in seconds before a new work order.
    /// </summary>
    private Dictionary<int, int> m_cachedTimerUIDataDictionary;

    /// <summary>
    /// Gets the number of seconds to wait until before having a new work order, The cached timer uidata dictionary.
    /// </summary>
    /// <returns>The time to wait by level.</returns>
    /// <param name="a_level">A level.</param>
    public int GetTimeToWaitByLevel(int a_level)
    {
        if (m_cachedTimerUIDataDictionary == null ||  m_cachedTimerUIDataDictionary.Count == 0)
        {
            this.CreateCachedTimerUIDataDictionary();
        }

        if (this.m_cachedTimerUIDataDictionary.ContainsKey(a_level))
        {
            return this.m_cachedTimerUIDataDictionary[a_level];
        }
        else
        {
            int level = a_level;
            bool isFound = false;
            while(!isFound)
            {
                if (this.m_cachedTimerUIDataDictionary.ContainsKey(++level))
                {
                    return this.m_cachedTimerUIDataDictionary[level];
                }
                else
                {
                    // This stops the search once level passes the highest configured level,
                    // and falls back to the wait time of that highest level.
                    if (level > this.m_cachedTimerUIDataDictionary.Keys.Max())
                    {
                        return this.m_cachedTimerUIDataDictionary[this.m_cachedTimerUIDataDictionary.Keys.Max()];
                    }
                }
            }
        }

        // Never reached; every path above returns first.
        return this.m_cachedTimerUIDataDictionary[a_level];
    }

    /// <summary>
    /// Creates the dictionary.
    /// </summary>
    private void CreateCachedTimerUIDataDictionary()
    {
        m_cachedTimerUIDataDictionary = new Dictionary<int, int>();
        foreach (OrderBoardTimerUIData orderBoardTimerUIData in OrderboardTimerUIData)
        {
            // Throws on duplicate Level values.
            m_cachedTimerUIDataDictionary.Add(orderBoardTimerUIData.Level, orderBoardTimerUIData.TimeInSecondsBeforeNewWorkOrder);
        }
    } 
}
