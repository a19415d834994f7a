/*
 * Serializable work order record: identity and version, environment, map, stack and character,
 * time limit, inclusive level range, coin reward and tip, and the car upgrade levels used.
 */
using System;
using UnityEngine;

[Serializable]
public class WorkOrderData
{
    public int WorkOrderID;
    public String ID;
    public int Version;
    public EnvironmentType EnvironmentType;
    public String MapID;
    public String StackID;
    public string CharacterName;
    public int TimeLimit;
    public int MinLevel;
    public int MaxLevel;
    public int CoinReward;
    public int CoinTip;
    public int CarEngineLevel;
    public int CarGripLevel;
    public int CarHandlingLevel;    
    public int CarSuspensionLevel;
}
