/*
 * Fills a locked or unlockable slot's texts from its data item, and raises UnavailableSlotSelected
 * with that item when pressed. Both texts are set on every activation.
 */
using System;
using TMPro;
using UnityEngine;

public class UnavailiableSlotDisplay : MonoBehaviour
{
    #region Events
    public event Action<ISlotable> UnavailableSlotSelected;
    #endregion

    #region SerializeFields
    [SerializeField] private GameObject m_lockedDisplay;
    [SerializeField] private GameObject m_unlockableDisplay;


    private UnavailiableSlotUIDataItem m_unavaliableSlotUIItem;

    [SerializeField]
    [Header("Locked State References")]
    private TextMeshProUGUI m_lockedLevelText;

    [SerializeField] private TextMeshProUGUI m_gemCostText;


    #endregion

    /// <summary>
    /// Activate a certain UI state (Locked | Unlockable)
    /// </summary>
    /// <param name="a_unavaliableSlotUiDataItem">The UI item to present data with</param>
    public void Activate(UnavailiableSlotUIDataItem a_unavaliableSlotUiDataItem)
    {
        m_unavaliableSlotUIItem = a_unavaliableSlotUiDataItem;
        // The unlock level is written whatever the slot's state.
        m_lockedLevelText.text = m_unavaliableSlotUIItem.UnlockLevel.ToString();

        // Only the first SoftCurrencyCost entry is shown. An empty cost list makes the index throw
        // before this text is set.
        m_gemCostText.text = a_unavaliableSlotUiDataItem.GameItem.SoftCurrencyCost[0].ToString();
    }

    public void OnPressed()
    {
        UnavailableSlotSelected?.Invoke(m_unavaliableSlotUIItem);
    }
}
