/*
 * Buys a shop item. It sends the item's sprite name to update the bought-item icon, then asks
 * ShopManager to buy it for the given Origin.
 */
using UnityEngine;

public class PurchaseShopItemCommand : AbstractCommand
{
    private ShopManager m_shopManager;
    private MessageService m_messageService;

    public PurchaseShopItemCommand(string a_targetMessage, DependencyContainer a_dependancyContainer)
        : base(a_targetMessage, a_dependancyContainer)
    {
        m_shopManager = a_dependancyContainer.Get<ShopManager>();
        m_messageService = a_dependancyContainer.Get<MessageService>();
    }

    protected override void Execute(object[] a_data)
    {
        // a_data holds the ShopUIDataItem, then the Origin. The icon message goes out before
        // BuyItem runs, whatever the purchase's outcome.
        ShopUIDataItem shopUIDataItem = (ShopUIDataItem)a_data[0];
        Origin origin = (Origin)a_data[1];

        m_messageService.Send("UPDATE_ITEM_BOUGHT_ICON", new object[] { shopUIDataItem.SpriteName });
        m_shopManager.BuyItem(shopUIDataItem, origin);
    }
}
