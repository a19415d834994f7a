using UnityEngine;
using Normeno.SDK.Argo.Models;

using System;
using System.Collections.Generic;

/// <summary>
/// Class that holds game player data, such as unlocked levels etc, values must either be Persisted to the device (<see cref="PlayerPrefs"/>) or on Argo.
/// </summary>
[Serializable]
public class GamePlayerData : BaseModel
{
    /// <summary>
    /// Every field is persisted, so renaming or removing one breaks data saved earlier.
    /// </summary>
    public int PlayerLevel;
    public long LostBoxChallengeLockStartTime;
    public int LostBoxChallengeState;
    public List<PlayerSlotData> SlotData;
    public UserSettings UserSettings;
    public bool UnclaimedSpecialPackageAvailable;
    public long FreeLootboxStartTime;
    public bool IsFreeLootboxActive;
    public int TotalPackagesDelivered;
    /// <summary>
    /// Start as empty arrays rather than null so a fresh save can be enumerated.
    /// </summary>
    public int[] RatingPromptLevels = new int[0];
    public bool[] RatingPopupBools = new bool[0];
    public long BoosterTokenStartTime;
    public bool BoosterTokenTimerEnabled;
    public List<WorkOrderRecord> WorkOrderRecords;
    public int SpecialPackageCounter;
    public List<TapToUnlockData> TapToUnlockData;
}
