/*
 * Finds the shop entry for the VIP pass among the non-consumable items and opens the VIP purchase
 * prompt with it. The prompt also receives the caller's Origin and a purchase flag.
 */
using IxvoVia.Adverts.AdvertRequests;
using IxvoVia.Adverts;
using System.Collections.Generic;
using UnityEngine;

public class OpenVIPPassPopupCommand : AbstractCommand
{
    private ShopManager m_shopManager;
    private LocalisationData m_localisationData;
    private GameConfigService m_gameConfigService;

    public OpenVIPPassPopupCommand(string a_targetMessage, DependencyContainer a_dependancyContainer)
        : base(a_targetMessage, a_dependancyContainer)
    {
        m_shopManager = m_dependancyContainer.Get<ShopManager>();
        m_localisationData = m_dependancyContainer.Get<LocalisationData>();
        m_gameConfigService = m_dependancyContainer.Get<GameConfigService>();
    }

    protected override void Execute(object[] a_data)
    {
        // a_data[0] is an Origin and a_data[1] a bool that is passed to the popup unchanged.
        Origin origin = (Origin)a_data[0];
        bool purchaseVIPPass = (bool)a_data[1];

        List<ShopUIDataItem> nonConsumableItems = m_shopManager.GetNonConsumableItems(m_localisationData);

        ShopUIDataItem VIPBuyDataItem = null;

        // Matches on the item ID configured as the VIP pass. The loop does not stop early, so if
        // two entries share that ID, the last one wins.
        foreach (ShopUIDataItem dataItem in nonConsumableItems)
        {
            if (dataItem.GCGameItem.ID == m_gameConfigService.GameConfig.NonConsumables.VipPass.m_itemID)
            {
                VIPBuyDataItem = dataItem;
            }
        }

        // If no shop entry matches, no popup opens and nothing else is sent.
        if (VIPBuyDataItem != null)
        {
            m_messageService.Send("OPEN_VIP_PASS_PURCHASE_PROMPT_POPUP", new object[] { VIPBuyDataItem, origin, purchaseVIPPass});
        }
    }
}
