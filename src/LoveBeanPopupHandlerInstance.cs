/*
 * Runs the three-step "do you love the game" prompt. A message published under
 * OPEN_BEAN_LOVE_POPUP opens the first popup, which can only be dismissed through its decision
 * buttons. YesButtonPressed or NoButtonPressed then closes it, opens the matching follow-up popup
 * and logs the answer to analytics. From the follow-ups, the public button methods either open the
 * store review page or close the "no" popup and send an email-support message. Init must run
 * before EmailButtonPressed, which uses m_messageService without a null check.
 */
using UnityEngine;
using I2.Loc;

public class LoveBeanPopupHandlerInstance : AbstractPopUpHandlerInstance
{
    [Header("LoveBeanPopup")]
    [SerializeField] private LocalizedString m_loveBeanTitleText;
    [SerializeField] private LocalizedString m_loveBeanBodyText;
    /// <summary>
    /// Kept so CloseLoveBeanPopup can hand the same config instance back to PopUpManager; it is
    /// null before the first open and after a close.
    /// </summary>
    private IxvoVia.PopupManager.PopUpConfig m_loveBeanConfig;

    [Header("YesPressedPopup")]
    [SerializeField] private LocalizedString m_yesPopupTitleText;
    [SerializeField] private LocalizedString m_yesPopupBodyText;
    [SerializeField] private LocalizedString m_visitUsOnlineText;
    private IxvoVia.PopupManager.PopUpConfig m_yesPopupConfig;

    [Header("NoPressedPopup")]
    [SerializeField] private LocalizedString m_noPopupTitleText;
    [SerializeField] private LocalizedString m_noPopupBodyText;
    /// <summary>
    /// Read by EmailButtonPressed; it is only assigned in OpenNoLovePopup and never reset
    /// afterwards.
    /// </summary>
    private IxvoVia.PopupManager.PopUpConfig m_noPopupConfig;

    private MessageService m_messageService;

    /// <summary>
    /// Subscribes OpenLoveBeanPopup to the message bus, so the prompt opens whenever
    /// OPEN_BEAN_LOVE_POPUP is sent.
    /// </summary>
    public override void Init()
    {
        m_messageService = ServiceLocator.GetService<MessageService>();
        m_messageService.Subscribe(MessageKey.OPEN_BEAN_LOVE_POPUP.ToString(), OpenLoveBeanPopup);
    }

    private void OnDestroy()
    {
        // m_messageService is only set in Init, so this guards an instance destroyed before Init
        // ran.
        if (m_messageService == null)
        {
            return;
        }

        m_messageService.Unsubscribe(MessageKey.OPEN_BEAN_LOVE_POPUP.ToString(), OpenLoveBeanPopup);
    }

    public void YesButtonPressed()
    {
        // The popup is switched before the analytics call, so the "yes" popup opens even if
        // logging were to throw.
        OpenYesLovePopup();
        AnalyticsHelper.Instance.LogLovePromptYesOrNo(true);
    }

    public void NoButtonPressed()
    {
        OpenNoLovePopup();
        AnalyticsHelper.Instance.LogLovePromptYesOrNo(false);
    }

    public void RateGameButtonPressed()
    {
        AnalyticsHelper.Instance.LogDidPlayerRate(true);
        AppStoreInteractions.OpenAppStoreReviewPage(GameConstants.IOS_APPID, GameConstants.ANDROID_BUNDLEID);
    }

    public void EmailButtonPressed()
    {
        // Null only while the "no" popup has never been opened by this instance; in that case
        // nothing is closed and the email message is still sent.
        if (m_noPopupConfig != null)
        {
            IxvoVia.PopupManager.PopUpManager.Instance.ClosePopUp(m_noPopupConfig);
        }
        m_messageService.Send(MessageKey.ON_EMAIL_SUPPORT.ToString(), Origin.POPUP);
    }

    /// <summary>
    /// The message payload in a_data is ignored; every call builds and opens a fresh config.
    /// </summary>
    private void OpenLoveBeanPopup(params object[] a_data)
    {
        IxvoVia.PopupManager.PopUpConfig popUpConfig = new IxvoVia.PopupManager.PopUpConfig();
        popUpConfig.m_dressingType = IxvoVia.PopupManager.PopupDressingType.DO_YOU_LOVE_BEAN;
        // With only TAP_DECISION_BUTTONS, the popup stays open until the yes or no handler closes
        // it through CloseLoveBeanPopup.
        popUpConfig.m_closingOptions = IxvoVia.PopupManager.PopUpClosingOption.TAP_DECISION_BUTTONS;
        popUpConfig.m_priority = IxvoVia.PopupManager.PopUpPriority.LOW;
        popUpConfig.SetBodyText(m_loveBeanBodyText);

        m_loveBeanConfig = popUpConfig;
        IxvoVia.PopupManager.PopUpManager.Instance.OpenPopUp(popUpConfig, null);
    }

    private void CloseLoveBeanPopup()
    {
        IxvoVia.PopupManager.PopUpManager.Instance.ClosePopUp(m_loveBeanConfig);
        m_loveBeanConfig = null;
    }

    private void OpenYesLovePopup()
    {
        CloseLoveBeanPopup();

        IxvoVia.PopupManager.PopUpConfig popUpConfig = new IxvoVia.PopupManager.PopUpConfig();
        popUpConfig.m_dressingType = IxvoVia.PopupManager.PopupDressingType.LOVE_BEAN_YES;
        // The flags are OR-ed, so either the close button or the back/escape key dismisses this
        // popup.
        popUpConfig.m_closingOptions = IxvoVia.PopupManager.PopUpClosingOption.TAP_CLOSE_BUTTON | IxvoVia.PopupManager.PopUpClosingOption.BACK_OR_ESCAPE_KEY;
        popUpConfig.m_priority = IxvoVia.PopupManager.PopUpPriority.LOW;
        popUpConfig.SetTitleText(m_yesPopupTitleText);
        popUpConfig.SetBodyText(m_yesPopupBodyText);

        m_yesPopupConfig = popUpConfig;
        IxvoVia.PopupManager.PopUpManager.Instance.OpenPopUp(popUpConfig, null);
    }

    private void OpenNoLovePopup()
    {
        // Closing first means the prompt and the "no" popup are never requested open together.
        CloseLoveBeanPopup();

        IxvoVia.PopupManager.PopUpConfig popUpConfig = new IxvoVia.PopupManager.PopUpConfig();
        popUpConfig.m_dressingType = IxvoVia.PopupManager.PopupDressingType.LOVE_BEAN_NO;
        popUpConfig.m_closingOptions = IxvoVia.PopupManager.PopUpClosingOption.TAP_CLOSE_BUTTON | IxvoVia.PopupManager.PopUpClosingOption.BACK_OR_ESCAPE_KEY;
        popUpConfig.m_priority = IxvoVia.PopupManager.PopUpPriority.LOW;
        popUpConfig.SetTitleText(m_noPopupTitleText);
        popUpConfig.SetBodyText(m_noPopupBodyText);

        m_noPopupConfig = popUpConfig;
        IxvoVia.PopupManager.PopUpManager.Instance.OpenPopUp(popUpConfig, null);
    }
}
