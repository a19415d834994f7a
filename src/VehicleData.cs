/*
 * Asset that gives the stat value at each upgrade level for four upgrade types. The level becomes
 * a fraction of the whole Tiers × LevelsPerTier range, that fraction is shaped by the type's
 * curve, and the result is scaled between the type's min and max and rounded up. Clone copies
 * every tuning field from another asset.
 */
using System;
using UnityEngine;

[Serializable]
[CreateAssetMenu(fileName = "VehicleData", menuName = "Data/Vehicle")]
public class VehicleData : ScriptableObject
{
    [Header("Config")]
    public int Tiers = 5;
    public int LevelsPerTier = 5;

    [Header("Engine")]
    public int EngineMin = 1;
    public int EngineMax = 100;
    public AnimationCurve EngineCurve = AnimationCurve.Linear(0, 0, 1, 1);

    [Header("Grip")]
    public int GripMin = 1;
    public int GripMax = 100;
    public AnimationCurve GripCurve = AnimationCurve.Linear(0, 0, 1, 1);

    [Header("Suspension")]
    public int SuspensionMin = 1;
    public int SuspensionMax = 100;
    public AnimationCurve SuspensionCurve = AnimationCurve.Linear(0, 0, 1, 1);

    [Header("Handling")]
    public int HandlingMin = 1;
    public int HandlingMax = 100;
    public AnimationCurve HandlingCurve = AnimationCurve.Linear(0, 0, 1, 1);

    public int GetValueAtLevel(UpgradeType a_type, int a_level)
    {
        // Levels are one-based; this maps level 1 to position 0 of the range.
        a_level -= 1;
        int value;
        switch (a_type)
        {
            case UpgradeType.Engine:        value = GetValueFromCurve(a_level, EngineMin, EngineMax, EngineCurve); break;
            case UpgradeType.Grip:          value = GetValueFromCurve(a_level, GripMin, GripMax, GripCurve); break;
            case UpgradeType.Suspension:    value = GetValueFromCurve(a_level, SuspensionMin, SuspensionMax, SuspensionCurve); break;
            case UpgradeType.Handling:      value = GetValueFromCurve(a_level, HandlingMin, HandlingMax, HandlingCurve); break;
            // Any UpgradeType other than the four listed throws.
            default:                        throw new ArgumentOutOfRangeException("type", a_type, null);
        }
        return value;
    }

    public int GetValueFromCurve(int a_level, int a_min, int a_max, AnimationCurve a_curve)
    {
        // With the defaults of 5 tiers × 5 levels the divisor is 24, so level 1 gives 0 and level
        // 25 gives 1; a product of 1 makes the divisor 0.
        float temp_normalizedLevel = a_level / (float)(Tiers * LevelsPerTier - 1);
        float temp_curveValue = a_curve.Evaluate(temp_normalizedLevel);
        // Linear curve, min 1, max 100, level 13: position 12, 12/24 = 0.5, Lerp gives 50.5, Ceil
        // gives 51. Mathf.Lerp clamps its fraction to 0..1, so curve values outside that range
        // stay within min and max.
        return (int)(Mathf.Ceil(Mathf.Lerp(a_min, a_max, temp_curveValue)));
    }
    public void Clone(VehicleData a_data)
    {
        Tiers = a_data.Tiers;
        LevelsPerTier = a_data.LevelsPerTier;

        // AnimationCurve is a reference type, so both assets share the same curve objects after
        // Clone.
        EngineCurve = a_data.EngineCurve;
        EngineMin = a_data.EngineMin;
        EngineMax = a_data.EngineMax;

        GripCurve = a_data.GripCurve;
        GripMin = a_data.GripMin;
        GripMax = a_data.GripMax;

        SuspensionCurve = a_data.SuspensionCurve; 
        SuspensionMin = a_data.SuspensionMin;
        SuspensionMax = a_data.SuspensionMax;

        HandlingCurve = a_data.HandlingCurve;
        HandlingMin = a_data.HandlingMin;
        HandlingMax = a_data.HandlingMax;
    }
}
