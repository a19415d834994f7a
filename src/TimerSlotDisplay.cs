using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A display object for the transitionable timer
/// </summary>
public class TimerSlotDisplay : MonoBehaviour
{
    private TimerSlotUIDataItem m_timerSlotUIItem;

    #region Events
    public event Action<ISlotable> TimerSelected;
    #endregion

    #region SerializeFields
    [SerializeField] [Header("Timed State References")] private TextMeshProUGUI m_timeToWaitText;
    /// <summary>
    /// Shown once the countdown ends, in the same hours:minutes:seconds layout.
    /// </summary>
    private string m_noTimeLeft = "00:00:00";
    #endregion

    /// <summary>
    /// Activate the timer slot and provide a data object to populate itself with
    /// </summary>
    /// <param name="a_timerSlotUiDataItem">A timer slot item</param>
    public void Activate(TimerSlotUIDataItem a_timerSlotUiDataItem)
    {
        m_timerSlotUIItem = a_timerSlotUiDataItem;
        UpdateTimer(a_timerSlotUiDataItem);
    }

    public void OnPressed()
    {
        TimerSelected?.Invoke(m_timerSlotUIItem);
    }

    /// <summary>
    /// Update the displayed time remaining on the timmer text
    /// </summary>
    /// <param name="a_timerSlotUiDataItem">The data item to provide the updated time remaining from</param>
    public void UpdateTimer(TimerSlotUIDataItem a_timerSlotUiDataItem)
    {
        // TimeToWait is shown as it arrives, with no formatting applied here.
        m_timeToWaitText.text = a_timerSlotUiDataItem.TimeToWait;
    }

    public void DisplayNoTimeLeft()
    {
        m_timeToWaitText.text = m_noTimeLeft;
    }
}
