using System;
using UnityEngine;

/// <summary>
/// An item the user owns once (cosmetics, upgrades, slots, unlocks) and may equip.
/// </summary>
[Serializable]
public class GCNonConsumableGameItem : GCGameItemBase
{
    [SerializeField]
    protected bool m_canEquipMultipleAtOnce;

    [SerializeField]
    protected int m_displayOrder;

    /// <summary>
    /// A bonus item is unlocked by owning the rest of its group rather than bought.
    /// </summary>
    [SerializeField]
    protected bool m_isBonusUnlock;

    public bool CanEquipMultipleAtOnce { get { return m_canEquipMultipleAtOnce; } }
    public int DisplayOrder { get { return m_displayOrder; } }

    public bool IsBonusUnlock()
    {
        return m_isBonusUnlock;
    }
}
