/*
 * Abstract consumable base adding two serialized reward-scaling settings inherited by each
 * subclass.
 */
using UnityEngine;

[System.Serializable]
public abstract class BeanConsumableGameItem : GCConsumableGameItem
{
    public bool m_canValueBeIncreasedAsReward = true;

    public float m_rewardedMultiplerFactor = 1f;
}
