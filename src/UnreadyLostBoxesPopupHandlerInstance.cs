/*
 * Shows an informational popup whenever the OPEN_UNREADY_LOST_BOXES_PANEL message arrives,
 * ignoring any message data. The popup has a localized title and body and one green okay button.
 * Init subscribes the opener, and OnDestroy unsubscribes it only if Init ran.
 */
using System;
using IxvoVia.PopupManager;
using I2.Loc;
using UnityEngine;


public class UnreadyLostBoxesPopupHandlerInstance : AbstractPopUpHandlerInstance
{
    private MessageService m_messageService;

    [SerializeField]
    private LocalizedString m_titleText;

    [SerializeField]
    private LocalizedString m_bodyText;

    [SerializeField]
    private LocalizedString m_okayButton;

    public override void Init()
    {
        m_messageService = ServiceLocator.GetService<MessageService>();
        m_messageService.Subscribe("OPEN_UNREADY_LOST_BOXES_PANEL", OpenUnreadyLostBoxesPopup);
    }

    private void OnDestroy()
    {
        if (m_messageService == null)
        {
            return;
        }

        m_messageService.Unsubscribe("OPEN_UNREADY_LOST_BOXES_PANEL", OpenUnreadyLostBoxesPopup);
    }

    private void OpenUnreadyLostBoxesPopup(params object[] a_data)
    {
        PopUpConfig config = new PopUpConfig();
        config.m_dressingType = PopupDressingType.UNREADY_LOST_BOXES_POPUP;
        config.m_closingOptions = PopUpClosingOption.TAP_DECISION_BUTTONS | PopUpClosingOption.BACK_OR_ESCAPE_KEY;

        // The button has no callback; because decision buttons close the popup, pressing it only
        // dismisses.
        config.m_firstButton = 
            new PopUpButtonConfig(m_okayButton, (Action) null, PopUpButtonColor.GREEN);

        config.SetTitleText(m_titleText);
        config.SetBodyText(m_bodyText);
        PopUpManager.Instance.OpenPopUp(config, null);
    }
}
