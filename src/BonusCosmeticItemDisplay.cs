/*
 * Extends the cosmetic item display with a tap-to-unlock action that reports the held item's
 * cosmetic type, the Rarity assigned here, and its item ID.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class BonusCosmeticItemDisplay : CosmeticItemDisplay
{
    [SerializeField] private CustomButton m_tapToUnlock;
    public event Action<Tuple<CosmeticType, Rarity>, string> TapToUnlock;
    
    public CustomButton TapToUnlockButton
    {
        get { return m_tapToUnlock; }
        set { m_tapToUnlock = value; }
    }

    public Rarity Rarity { get; set; }

    /// <summary>
    /// Reads the inherited data item, so that item must be assigned before a press.
    /// </summary>
    public void TapToUnlockPressed()
    {
        if (TapToUnlock != null)
        {
            TapToUnlock(new Tuple<CosmeticType, Rarity>(m_cosmeticsUIDataItem.CosmeticType, Rarity),
                m_cosmeticsUIDataItem.ItemID);
        }
    }
}
