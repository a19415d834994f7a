/*
 * Holds the image parts of one cosmetic slot and the data item it shows, and raises
 * CosmeticPressed when the slot is pressed. Presses are passed on only for owned items.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class CosmeticItemDisplay : MonoBehaviour
{
    [SerializeField] protected Image m_background;
    [SerializeField] protected Image m_icon;
    [SerializeField] protected Image m_notification;
    [SerializeField] protected Image m_locked;
    [SerializeField] protected Image m_equipped;
    [SerializeField] protected CustomButton m_selectButton;
    /// <summary>
    /// Not serialized; a caller assigns it through the CosmeticsUIDataItem property, and it must be
    /// set before the first press.
    /// </summary>
    protected CosmeticsUIDataItem m_cosmeticsUIDataItem;

    public Image Background
    {
        get { return m_background; }
        set { m_background = value; }
    }

    public Image Icon
    {
        get { return m_icon; }
        set { m_icon = value; }
    }

    public Image Notification
    {
        get { return m_notification; }
        set { m_notification = value; }
    }

    public Image Locked
    {
        get { return m_locked; }
        set { m_locked = value; }
    }

    public Image Equipped
    {
        get { return m_equipped; }
        set { m_equipped = value; }
    }

    public CosmeticsUIDataItem CosmeticsUIDataItem
    {
        get { return m_cosmeticsUIDataItem; }
        set { m_cosmeticsUIDataItem = value; }
    }

    public CustomButton SelectButton
    {
        get { return m_selectButton; }
        set { m_selectButton = value; }
    }

    public event Action<CosmeticsUIDataItem> CosmeticPressed;

    /// <summary>
    /// A press on an item that is not owned, or with no subscriber, does nothing.
    /// </summary>
    public void OnCosmeticPressed()
    {
        if (CosmeticPressed != null && m_cosmeticsUIDataItem.isOwned)
        {
            CosmeticPressed(m_cosmeticsUIDataItem);
        }
    }
}
