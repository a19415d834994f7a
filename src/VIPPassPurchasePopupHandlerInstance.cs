/*
 * Shows a high-priority VIP pass purchase popup when OPEN_VIP_PASS_PURCHASE_PROMPT_POPUP arrives
 * with a shop item, an origin and an incomplete-data flag. The price label is updated on every
 * message, but the popup opens only when the flag is true. While the popup is open, the handler
 * listens for IAP product data and re-sends VIP_PASS_BUTTON_PRESSED with the stored origin and
 * false. A non-null m_vipPassConfig marks the popup as open. The buy button closes the popup,
 * removes the listener and forwards the purchase request.
 */
using IxvoVia.PopupManager;
using I2.Loc;
using TMPro;
using UnityEngine;

public class VIPPassPurchasePopupHandlerInstance : AbstractPopUpHandlerInstance
{
    [SerializeField]
    private GameConfigService m_gameConfigService;

    [SerializeField]
    private LocalizedString m_titleText;

    [SerializeField]
    private LocalizedString m_bodyText;

    [SerializeField]
    private TextMeshProUGUI m_priceText;

    private ShopUIDataItem m_shopUIDataItem;
    private Origin m_origin;

    private MessageService m_messageService;

    private PopUpConfig m_vipPassConfig;

    public override void Init()
    {
        m_messageService = ServiceLocator.GetService<MessageService>();
        m_messageService.Subscribe("OPEN_VIP_PASS_PURCHASE_PROMPT_POPUP", OpenVIPPassPopup);
    }

    private void OnDestroy()
    {
        if (m_messageService == null)
        {
            return;
        }

        m_messageService.Unsubscribe("OPEN_VIP_PASS_PURCHASE_PROMPT_POPUP", OpenVIPPassPopup);
    }

    private void RefreshPrice()
    {
         // Ignores product data that arrives after the popup has closed.
         if(IsPopupOpen())
        {
            m_messageService.Send("VIP_PASS_BUTTON_PRESSED", m_origin, false);
        }
    }

    private void OpenVIPPassPopup(params object[] a_data)
    {
        m_shopUIDataItem = (ShopUIDataItem) a_data[0];
        m_origin = (Origin) a_data[1];

        // When this is false, only the price text changes and no popup opens.
        bool a_isDataIncomplete = (bool)a_data[2];

        m_priceText.text = m_shopUIDataItem.Cost;

        if (a_isDataIncomplete)
        {
            PopUpConfig config = new PopUpConfig();
            config.m_dressingType = PopupDressingType.VIP_PASS_PURCHASE_POPUP;
            config.m_closingOptions = PopUpClosingOption.TAP_CLOSE_BUTTON | PopUpClosingOption.BACK_OR_ESCAPE_KEY;
            config.m_priority = PopUpPriority.HIGH;
            
            config.SetTitleText(m_titleText);
            config.SetBodyText(m_bodyText);
            

            // Removed again in CloseVIPPassPopup when the popup closes through the buy button.
            m_gameConfigService.GameItemConfig.OnIAPProductDataReceived += RefreshPrice;

            m_vipPassConfig = config;

            PopUpManager.Instance.OpenPopUp(m_vipPassConfig, null);
        }
    }

    private void CloseVIPPassPopup()
    {
        if (IsPopupOpen())
        {
            PopUpManager.Instance.ClosePopUp(m_vipPassConfig);
            m_vipPassConfig = null;

            m_gameConfigService.GameItemConfig.OnIAPProductDataReceived -= RefreshPrice;
        }
    }

    /// <summary>
    /// Closes before sending, so the purchase flow starts with this popup gone, using the item and
    /// origin stored when it opened.
    /// </summary>
    public void OnBuyVIPPassButtonPressed()
    {
        CloseVIPPassPopup();
        m_messageService.Send("ON_SHOP_BUY_PRESSED", m_shopUIDataItem, m_origin);
    }

    private bool IsPopupOpen()
    {
        return (m_vipPassConfig != null);
    }
}
