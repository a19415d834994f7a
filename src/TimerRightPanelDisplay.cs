using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the background of the chosen timer slot and reports skip requests for it.
/// </summary>
public class TimerRightPanelDisplay : MonoBehaviour
{
    [SerializeField]
    private Image m_backgroundImage;
    [SerializeField]
    private TextMeshProUGUI m_topText;
    [SerializeField]
    private TextMeshProUGUI m_bottomText;

    private TimerSlotUIDataItem m_chosenSlotData;

    #region Events
    public event Action<ISlotable> SkipTimerGemsPressed;
    public event Action<ISlotable> SkipTimerAdvertPressed;
    #endregion

    /// <summary>
    /// Populate the display with relevant data from the item that has been chosen
    /// </summary>
    /// <param name="a_chosenSlotData">The data to use to populate the display</param>
    public void Populate(TimerSlotUIDataItem a_chosenSlotData)
    {
        m_chosenSlotData = a_chosenSlotData;
        PopulateBackground(a_chosenSlotData.TimerBackgroundImage);
    }

    private void PopulateBackground(Sprite a_backgroundSprite)
    {
        m_backgroundImage.sprite = a_backgroundSprite;
    }
    
    /// <summary>
    /// Sends whatever was last populated, which is null if Populate was never called.
    /// </summary>
    public void OnSkipTimerGemsPressed()
    {
        SkipTimerGemsPressed?.Invoke(m_chosenSlotData);
    }

    public void OnSkipTimerAdvertPressed()
    {
        SkipTimerAdvertPressed?.Invoke(m_chosenSlotData);
    }
}
