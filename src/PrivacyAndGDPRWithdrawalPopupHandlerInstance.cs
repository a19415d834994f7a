/*
 * Opens the privacy policy popup when OPEN_PRIVACY_POLICY_POPUP is published on the message bus.
 * From that popup, a public method can open the policy page through ON_PRIVACY_POLICY, or open a
 * GDPR withdrawal popup. Confirming the withdrawal records the opt-out with GDPRStateManager. Each
 * popup's config is kept in a field so that the same instance can later be passed to ClosePopUp.
 */
using GDPR_Manager;
using I2.Loc;
using UnityEngine;

public class PrivacyAndGDPRWithdrawalPopupHandlerInstance : AbstractPopUpHandlerInstance
{
    private MessageService m_messageService;
    private IxvoVia.PopupManager.PopUpConfig m_privacyPolicyConfig;
    [SerializeField] private LocalizedString m_privacyPolicyTitle;
    [SerializeField] private LocalizedString m_privacyPolicyBody;

    private IxvoVia.PopupManager.PopUpConfig m_withdrawalConfig;
    [SerializeField] private LocalizedString m_withdrawalBody;

    /// <summary>
    /// Must run before OpenPrivacyPolicyPage, which sends through m_messageService without a null
    /// check.
    /// </summary>
    public override void Init()
    {
        m_messageService = ServiceLocator.GetService<MessageService>();
        m_messageService.Subscribe(MessageKey.OPEN_PRIVACY_POLICY_POPUP.ToString(), OnPrivacyPolicyPressed);
    }

    private void OnDestroy()
    {
        // m_messageService is only set in Init, so destruction before Init skips the unsubscribe.
        if (m_messageService == null)
        {
            return;
        }

        m_messageService.Unsubscribe(MessageKey.OPEN_PRIVACY_POLICY_POPUP.ToString(), OnPrivacyPolicyPressed);
    }


    // Privacy Policy 
    private void OpenPrivacyPolicyPopup()
    {
        IxvoVia.PopupManager.PopUpConfig popUpConfig = new IxvoVia.PopupManager.PopUpConfig();
        popUpConfig.m_dressingType = IxvoVia.PopupManager.PopupDressingType.PRIVACY_POLICY_POPUP;
        // The combined flags let the close button, a tap outside or the back/escape key each
        // dismiss this popup.
        popUpConfig.m_closingOptions = IxvoVia.PopupManager.PopUpClosingOption.TAP_CLOSE_BUTTON | IxvoVia.PopupManager.PopUpClosingOption.TAP_OUTSIDE_POPUP | IxvoVia.PopupManager.PopUpClosingOption.BACK_OR_ESCAPE_KEY;
        popUpConfig.m_priority = IxvoVia.PopupManager.PopUpPriority.MEDIUM;
        popUpConfig.SetTitleText(m_privacyPolicyTitle);
        popUpConfig.SetBodyText(m_privacyPolicyBody);
        m_privacyPolicyConfig = popUpConfig;
        IxvoVia.PopupManager.PopUpManager.Instance.OpenPopUp(m_privacyPolicyConfig, null);
    }

    // Gdpr Withdrawal 
    private void OpenGDPRWithdrawalPopup()
    {
        // Closing the privacy popup first means the withdrawal popup replaces it rather than
        // stacking on top of it.
        ClosePrivacyPopup();

        IxvoVia.PopupManager.PopUpConfig popUpConfig = new IxvoVia.PopupManager.PopUpConfig();
        popUpConfig.m_dressingType = IxvoVia.PopupManager.PopupDressingType.WITHDRAW_GDPR_CONSENT_POPUP;
        // Only the decision buttons close this popup; the confirmation path goes through
        // OnGDPRWithdrawalConfirmationPressed.
        popUpConfig.m_closingOptions = IxvoVia.PopupManager.PopUpClosingOption.TAP_DECISION_BUTTONS;
        popUpConfig.m_priority = IxvoVia.PopupManager.PopUpPriority.MEDIUM;
        popUpConfig.SetBodyText(m_withdrawalBody);
        m_withdrawalConfig = popUpConfig;
        IxvoVia.PopupManager.PopUpManager.Instance.OpenPopUp(m_withdrawalConfig, null);
    }

    public void OnPrivacyPolicyPressed(params object[] a_data)
    {
        OpenPrivacyPolicyPopup();
    }

    public void OpenPrivacyPolicyPage()
    {
        // The popup is closed before the page message is sent, so it is gone when the policy page
        // opens.
        ClosePrivacyPopup();
        m_messageService.Send(MessageKey.ON_PRIVACY_POLICY.ToString());
    }

    public void ClosePrivacyPopup()
    {
        IxvoVia.PopupManager.PopUpManager.Instance.ClosePopUp(m_privacyPolicyConfig);
    }

    public void CloseWithdrawalPopup()
    {
        IxvoVia.PopupManager.PopUpManager.Instance.ClosePopUp(m_withdrawalConfig);
    }

    public void OnGDPRWithdrawalOptionPressed()
    {
        OpenGDPRWithdrawalPopup();
    }

    public void OnGDPRWithdrawalConfirmationPressed()
    {
        // The popup is closed before the opt-out is recorded in GDPRStateManager.
        CloseWithdrawalPopup();
        GDPRStateManager.SetOptOut();
    }
}
