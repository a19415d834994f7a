using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Maps player level to the wait in seconds before the order board offers a new work order.
/// </summary>
[Serializable]
[CreateAssetMenu(fileName = "OrderBoardTimerData", menuName = "Data/OrderBoardTimerData")]
public class OrderBoardTimerData : ScriptableObject
{
    public List<OrderBoardTimerUIData> m_orderboardTimerUIData;

    private Dictionary<int, int> m_cachedTimerUIDataDictionary;


    /// <summary>
    /// Levels without an entry take the next listed level above them. Once the probe passes the
    /// highest listed level, that level's entry is used.
    /// </summary>
    public int GetTimeToWaitByLevel(int a_level)
    {
        // The cache is built lazily and rebuilt while empty, so an asset with no entries is
        // rescanned on every call.
        if (m_cachedTimerUIDataDictionary == null || m_cachedTimerUIDataDictionary.Count == 0)
        {
            CreateCachedTimerUIDataDictionary();
        }

        if (m_cachedTimerUIDataDictionary.ContainsKey(a_level))
        {
            return m_cachedTimerUIDataDictionary[a_level];
        }

        int temp_LevelUp = a_level;
        bool temp_isFound = false;

        while(!temp_isFound)
        {
            if (m_cachedTimerUIDataDictionary.ContainsKey(++temp_LevelUp))
            {
                return m_cachedTimerUIDataDictionary[temp_LevelUp];
            }

            // Entries 1,2,3,5: a level of 4 finds 5 first, and a level of 6 returns the entry for
            // level 5.
            if(temp_LevelUp > m_cachedTimerUIDataDictionary.Keys.Max())
            {
                return m_cachedTimerUIDataDictionary[m_cachedTimerUIDataDictionary.Keys.Max()];
            }
        }

        return m_cachedTimerUIDataDictionary[a_level];
    }

    /// <summary>
    /// Duplicate levels throw from Dictionary.Add.
    /// </summary>
    private void CreateCachedTimerUIDataDictionary()
    {
        m_cachedTimerUIDataDictionary = new Dictionary<int, int>();

        foreach (var orderboardTimerUIData in m_orderboardTimerUIData)
        {
            m_cachedTimerUIDataDictionary.Add(orderboardTimerUIData.Level, orderboardTimerUIData.TimeInSecondsBeforeNewWorkOrder);
        }
    }
}
