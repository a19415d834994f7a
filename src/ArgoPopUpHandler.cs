using IxvoVia.PopupManager;
using I2.Loc;
using PriraRen.Skeleton.Argo;
using UnityEngine;

/// <summary>
/// Handler that turns version-check events from the manager into the forced and the optional app
/// update pop-ups.
/// </summary>
public class ArgoPopUpHandler : AbstractPopUpHandlerInstance 
{
    #region Variables

    [SerializeField]
    private ArgoManager m_argoManager;

    // Store the texts
    [SerializeField]
    private LocalizedString m_forceUpdateTitle;
    [SerializeField]
    private LocalizedString m_forceUpdateText;
    [SerializeField]
    private LocalizedString m_forceUpdateFirstButton;
    [SerializeField]
    private LocalizedString m_softUpdateTitle;
    [SerializeField]
    private LocalizedString m_softUpdateText;
    [SerializeField]
    private LocalizedString m_softUpdateFirstButton;
    [SerializeField]
    private LocalizedString m_softUpdateSecondButton;
    
    #endregion

    #region Public Functions

    /// <summary>
    /// Setup everything for popup handler
    /// </summary>
    public override void Init()
    {
        // An invalid version and a forced update both lead to the same blocking pop-up, so the
        // player can only go to the store.
        m_argoManager.m_onInvalidVersion += OpenForceUpdatePopup;
        m_argoManager.m_onForceUpdate += OpenForceUpdatePopup;
        m_argoManager.m_onUpdateAvailable += OpenSoftUpdatePopup;
    }

    #endregion
    
    #region Private Functions

    /// <summary>
    /// Create popup config and ask popup manager to open
    ///
    /// App is unplayable
    /// </summary>
    private void OpenForceUpdatePopup()
    {
        // Create config
        PopUpConfig popUpConfig = new PopUpConfig();

        // Fill in the content
        popUpConfig.SetTitleText(m_forceUpdateTitle);
        popUpConfig.SetBodyText(m_forceUpdateText);

        // Set styling
        popUpConfig.m_dressingType = PopupDressingType.APP_UPDATE_POPUP;
        
        // Don't let people close by clicking outside
        popUpConfig.m_closingOptions = PopUpClosingOption.TAP_DECISION_BUTTONS;
        
        // Set to high priority, since it should block further game from continuing
        popUpConfig.m_priority = PopUpPriority.HIGH;
        
        // Set buttons
        popUpConfig.m_firstButton = new PopUpButtonConfig(m_forceUpdateFirstButton, OpenAppStorePage, PopUpButtonColor.GREEN);
        
        // No close button, outside tap or back key is allowed and the only button opens the store,
        // so this pop-up stays the last thing the player can act on.
        PopUpManager.Instance.OpenPopUp(popUpConfig, null);
    }

    /// <summary>
    /// Create popup config and ask popup manager to open
    ///
    /// We suggest update but still playable
    /// </summary>
    private void OpenSoftUpdatePopup()
    {
        // Create config
        PopUpConfig popUpConfig = new PopUpConfig();

        // Fill in the content
        popUpConfig.SetTitleText(m_softUpdateTitle);
        popUpConfig.SetBodyText(m_softUpdateText);

        // Set styling
        popUpConfig.m_dressingType = PopupDressingType.APP_UPDATE_POPUP;
        
        // Lets people close this popup easily
        popUpConfig.m_closingOptions = PopUpClosingOption.TAP_CLOSE_BUTTON | PopUpClosingOption.TAP_OUTSIDE_POPUP | PopUpClosingOption.TAP_DECISION_BUTTONS | PopUpClosingOption.BACK_OR_ESCAPE_KEY;
        
        // Set to high priority, since it should display asap
        popUpConfig.m_priority = PopUpPriority.HIGH;
        
        // Set buttons
        popUpConfig.m_firstButton = new PopUpButtonConfig(m_softUpdateFirstButton, OpenAppStorePage, PopUpButtonColor.GREEN);
        // A null action means this button only dismisses the pop-up and the game carries on.
        popUpConfig.m_secondButton = new PopUpButtonConfig(m_softUpdateSecondButton, null, PopUpButtonColor.GREEN);
        
        PopUpManager.Instance.OpenPopUp(popUpConfig, null);
    }
    
    /// <summary>
    /// Open the AppStore Appage
    /// </summary>
    private void OpenAppStorePage()
    {
        // Both ids are passed so the same call can open the store page on either platform.
        AppStoreInteractions.OpenAppStorePage(GameConstants.IOS_APPID , Application.identifier);
    }
    
    #endregion
}
