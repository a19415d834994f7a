/*
 * Turns FacebookManager's static login, logout and connectivity events into popups. Init
 * subscribes the handlers; success events open low priority informational popups, a logout request
 * opens a confirmation popup whose second button calls the manager's LogOut, and login failure or
 * missing internet are passed to the shared generic popup handler instead of being built here.
 */
using IxvoVia.PopupManager;
using I2.Loc;
using UnityEngine;

public class FacebookPopUpHandlerInstance : AbstractPopUpHandlerInstance 
{
    #region Variables

    // Load in the FacebookManager to be able to log out
    [SerializeField]
    private FacebookManager m_facebookManager;

    // Load in the reference to the generic popup handler for errors
    [SerializeField]
    private GenericPopUpHandlerInstance m_genericPopUpHandlerInstance;
    
    // Store all texts
    [SerializeField]
    private LocalizedString m_loginTitle;

    [SerializeField]
    private LocalizedString m_loginText;

    [SerializeField]
    private LocalizedString m_logoutRequestTitle;

    [SerializeField]
    private LocalizedString m_logoutRequestText;

    [SerializeField]
    private LocalizedString m_logoutTitle;

    [SerializeField]
    private LocalizedString m_logoutText;

    [SerializeField]
    private LocalizedString m_firstLogoutButtonText;

    [SerializeField]
    private LocalizedString m_secondLogoutButtonText;

    #endregion

    #region Public Functions

    /// <summary>
    /// Setup everything for popup handler
    /// </summary>
    public override void Init()
    {
        // Add all callbacks from FacebookManager
        FacebookManager.OnLoginSuccess += OnLoginSuccess;
        FacebookManager.OnLoginFail += OnLoginFail;
        FacebookManager.OnLogoutRequested += OnLogoutRequested;
        FacebookManager.OnLogoutSuccess += OnLogoutSuccess;
        FacebookManager.OnNoInternetAvailable += OnNoInternetAvailable;
    }

    /// <summary>
    /// The response string from the event is not used; the popup shows only the fixed logout texts.
    /// </summary>
    private void OnLogoutSuccess(string a_response)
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

    private void OnLogoutRequested()
    {
        // Setup popup config
        PopUpConfig config = new PopUpConfig();
        config.SetTitleText(m_logoutRequestTitle);
        config.SetBodyText(m_logoutRequestText);
        config.m_priority = PopUpPriority.LOW;
        config.m_dressingType = PopupDressingType.GENERIC_LARGE_POPUP;
        // Unlike the soft update style, these closing options leave out TAP_OUTSIDE_POPUP, so only
        // the close button, the two buttons and back or escape are allowed.
        config.m_closingOptions = PopUpClosingOption.TAP_CLOSE_BUTTON | PopUpClosingOption.TAP_DECISION_BUTTONS | PopUpClosingOption.BACK_OR_ESCAPE_KEY;
        // The red first button has no callback attached, so logging out is wired only to the green
        // second button.
        config.m_firstButton = new PopUpButtonConfig(m_firstLogoutButtonText, null, PopUpButtonColor.RED);
        // LogOut is bound as a delegate on m_facebookManager when the popup is built, so that
        // serialized reference must be assigned before a logout request arrives.
        config.m_secondButton = new PopUpButtonConfig(m_secondLogoutButtonText, m_facebookManager.LogOut, PopUpButtonColor.GREEN);

        // Open popup
        PopUpManager.Instance.OpenPopUp(config, null);
    }

    private void OnLoginSuccess(string a_response)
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
    /// Failures reuse the generic handler's failure popup, and the response string is dropped.
    /// </summary>
    private void OnLoginFail(string a_response)
    {
        m_genericPopUpHandlerInstance.TriggerGenericFailurePopUp();
    }
    
    private void OnNoInternetAvailable()
    {
        m_genericPopUpHandlerInstance.TriggerGenericOfflinePopUp();
    }

    #endregion
}
