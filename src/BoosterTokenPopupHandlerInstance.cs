/*
 * Opens a booster token popup each time the message service delivers an OPEN_BOOSTER_TOKEN_PANEL
 * message; Init looks the service up and subscribes, and OnDestroy removes that subscription
 * through the same stored service.
 */
using IxvoVia.PopupManager;
using I2.Loc;
using UnityEngine;

public class BoosterTokenPopupHandlerInstance : AbstractPopUpHandlerInstance 
{
    private MessageService m_messageService;
    
    [SerializeField]
    private LocalizedString m_titleText = default;
    
    [SerializeField]
    private LocalizedString m_bodyText = default;
    
    [SerializeField]
    private LocalizedString m_okayButton = default;

    /// <summary>
    /// Setup everything for popup handler
    /// </summary>
    public override void Init()
    {
        m_messageService = ServiceLocator.GetService<MessageService>();

        m_messageService.Subscribe("OPEN_BOOSTER_TOKEN_PANEL", OpenBoosterTokenPopup);
    }

    private void OnDestroy()
    {
        // Init may never have run for this object, and then there is no subscription to remove.
        if (m_messageService == null)
        {
            return;
        }

        m_messageService.Unsubscribe("OPEN_BOOSTER_TOKEN_PANEL", OpenBoosterTokenPopup);
    }

    /// <summary>
    /// The message payload is ignored; the closing options allow only the decision button and back
    /// or escape, and the single button has no callback of its own.
    /// </summary>
    private void OpenBoosterTokenPopup(params object[] a_data)
    {
        PopUpConfig config = new PopUpConfig();
        config.m_dressingType = PopupDressingType.BOOSTER_TOKEN_POPUP;
        config.m_closingOptions = PopUpClosingOption.TAP_DECISION_BUTTONS | PopUpClosingOption.BACK_OR_ESCAPE_KEY;
        config.m_firstButton = new PopUpButtonConfig(m_okayButton, null, PopUpButtonColor.GREEN);
        config.SetTitleText(m_titleText);
        config.SetBodyText(m_bodyText);
            
        PopUpManager.Instance.OpenPopUp(config, null);
    }
}
