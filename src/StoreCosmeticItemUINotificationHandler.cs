/*
 * Reports the badge count for one store cosmetic tile: the count stored under its displayed item's
 * ID, or 0 when the tile shows no item.
 */
using UnityEngine;

public class StoreCosmeticItemUINotificationHandler : AbstractUINotificationHandler
{
    [SerializeField]
    private CosmeticItemDisplay m_cosmeticItemDisplay;

    public override int GetUINotificationCount()
    {
        if(this.m_cosmeticItemDisplay.CosmeticsUIDataItem == null)
        {
            return 0;
        }
        return UINotificationManager.Instance.GetUINotificationCount(this.m_cosmeticItemDisplay.CosmeticsUIDataItem.GameItem.ID);
    }

    public override void OnUINotificationClicked()
    {
    }
}
