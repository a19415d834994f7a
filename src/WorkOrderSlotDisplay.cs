/*
 * Shows one active work-order slot and reports when it is pressed. Activate stores the item and
 * fills the gold reward, the character and environment sprites, and the background. The background
 * is golden when the order has a special package and normal otherwise. OnPressed raises
 * WorkOrderSelected with the stored item.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class WorkOrderSlotDisplay : MonoBehaviour
{
    private WorkOrderUIDataItem m_activeSlotUIItem;

    [Header("Active State References")]
    [SerializeField]
    private TextMeshProUGUI m_goldAwardAmountText;
    [SerializeField]
    private Image m_characterImage;
    [SerializeField]
    private Image m_environmentImage;
    [SerializeField]
    private Image m_backgroundImage;

    [Header("Sprites")]
    [SerializeField]
    private Sprite m_normalOrderBackground;
    [SerializeField]
    private Sprite m_goldenOrderBackground;

    /// <summary>
    /// Typed as ISlotable, so the stored WorkOrderUIDataItem is passed as that interface.
    /// </summary>
    public event Action<ISlotable> WorkOrderSelected;

    public void Activate(WorkOrderUIDataItem a_activeSlotUiDataItem)
    {
        m_activeSlotUIItem = a_activeSlotUiDataItem;
        m_goldAwardAmountText.text = a_activeSlotUiDataItem.GoldValue.ToString();
        m_characterImage.sprite = a_activeSlotUiDataItem.PinSprite;
        m_environmentImage.sprite = a_activeSlotUiDataItem.StampSprite;
        m_backgroundImage.sprite = a_activeSlotUiDataItem.HasSpecialPackage ? m_goldenOrderBackground : m_normalOrderBackground;
    }

    public void OnPressed()
    {
        if (WorkOrderSelected != null)
        {
            // Sends null if the slot is pressed before Activate.
            WorkOrderSelected(m_activeSlotUIItem);
        }
    }
}
