/*
 * Shows Google Play sign-in and sign-out popups, but only after the social layer announces that it
 * is ready. Init subscribes AddListeners to the ON_SOCIAL_MANAGER_INITIALISED message,
 * AddListeners then registers the four SocialManager callbacks, and OnDestroy removes the message
 * subscription. Success callbacks open low priority popups, while failure and offline cases go
 * through the shared generic popup handler.
 */
using PriraRen.Skeleton;
using IxvoVia.PopupManager;
using I2.Loc;
using UnityEngine;

public class GooglePlayPopUpHandlerInstance : AbstractPopUpHandlerInstance 
{
    #region Variables

    // Load in the reference to the generic popup handler for errors
    [SerializeField]
    private GenericPopUpHandlerInstance m_genericPopUpHandlerInstance;
    
    // Store all texts
    [SerializeField]
    private LocalizedString m_loginTitle;

    [SerializeField]
    private LocalizedString m_loginText;

    [SerializeField]
    private LocalizedString m_logoutTitle;

    [SerializeField]
    private LocalizedString m_logoutText;

    private MessageService m_messageService;

    #endregion

    #region Public Functions

    /// <summary>
    /// Setup everything for popup handler
    /// </summary>
    public override void Init()
    {
        m_messageService = ServiceLocator.GetService<MessageService>();

        // SocialManager callbacks are registered only when this message arrives after this
        // subscription, so Init must run before the social layer sends it.
        m_messageService.Subscribe("ON_SOCIAL_MANAGER_INITIALISED", AddListeners);
    }

    private void OnDestroy()
    {
        // Null means Init never ran, so there is no subscription to remove.
        if (m_messageService == null)
        {
            return;
        }

        m_messageService.Unsubscribe("ON_SOCIAL_MANAGER_INITIALISED", AddListeners);
    }

    /// <summary>
    /// The message payload is ignored, and each call passes all four callbacks to SocialManager
    /// again.
    /// </summary>
    public void AddListeners(params object[] a_data)
    {
        // Adding listeners
        SocialManager.AddOnAuthenticateCallback(OnLoginSuccess);
        SocialManager.AddOnLoggedOutCallback(OnLogoutSuccess);
        SocialManager.AddOnFailAuthenticateCallback(OnLoginFail);
        SocialManager.AddOnNoInternetAvailableCallback(OnNoInternetAvailable);
    }

    private void OnLogoutSuccess()
    {
        // Setup popup config
        PopUpConfig config = new PopUpConfig();
        config.SetTitleText(m_logoutTitle);
        config.SetBodyText(m_logoutText);
        config.m_priority = PopUpPriority.LOW;
        config.m_dressingType = PopupDressingType.GENERIC_LARGE_POPUP;

        // Open popup
        PopUpManager.Instance.OpenPopUp(config, null);
    }

    private void OnLoginSuccess()
    {
        // Setup popup config
        PopUpConfig config = new PopUpConfig();
        config.SetTitleText(m_loginTitle);
        config.SetBodyText(m_loginText);
        config.m_priority = PopUpPriority.LOW;
        config.m_dressingType = PopupDressingType.POSITIVE_LARGE_POPUP;
        
        // Open popup
        PopUpManager.Instance.OpenPopUp(config, null);
    }

    /// <summary>
    /// Failure and offline cases carry no data here and reuse the generic handler's popups.
    /// </summary>
    private void OnLoginFail()
    {
        m_genericPopUpHandlerInstance.TriggerGenericFailurePopUp();
    }
    
    private void OnNoInternetAvailable()
    {
        m_genericPopUpHandlerInstance.TriggerGenericOfflinePopUp();
    }

    #endregion
}
