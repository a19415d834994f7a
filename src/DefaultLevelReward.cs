/*
 * Level reward variant whose payload is one game item reference.
 */
using System;
using UnityEngine;

[Serializable]
public class DefaultLevelReward : AbstractLevelReward
{
    public GCGameItemReference RewardItem;
}
