/*
 * Level reward variant whose payload is an order board slot index.
 */
using System;

[Serializable]
public class OrderBoardSlotLevelReward : AbstractLevelReward
{
    public int SlotIndex;
}
