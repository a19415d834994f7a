/*
 * Level reward variant whose payload is one EnvironmentType value.
 */
using System;
using UnityEngine;

[Serializable]
public class EnvironmentLevelReward : AbstractLevelReward
{
    public EnvironmentType Environment;
}
