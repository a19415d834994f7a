using System;
using I2.Loc;
using IxvoVia.PopupManager;
using PriraRen.Skeleton.Argo;
using UnityEngine;

/// <summary>
/// When Argo holds a data conflict, asks the player to keep this device's data or take the cloud's;
/// the choice is handed to ArgoManager and DataSelectionResolved is raised.
/// </summary>
public class DataConflictScreenLoader : MonoBehaviour
{
    [SerializeField]
    private LocalizedString m_titleText = default;

    [SerializeField]
    private LocalizedString m_bodyText = default;

    [SerializeField]
    private LocalizedString m_localButtonText = default;

    [SerializeField]
    private LocalizedString m_cloudButtonText = default;

    /// <summary>
    /// The choice on screen, null when none is.
    /// </summary>
    private PopUpConfig m_popUp;

    public event Action DataSelectionResolved;

    /// <summary>
    /// Shows the choice while a conflict waits for one; the player must pick a side to close it.
    /// </summary>
    public void CheckDataConflict()
    {
        if (m_popUp != null || ArgoManager.Instance == null || ArgoManager.Instance.CurrentConnectionState != ArgoManager.ConnectionState.USER_SYNC_REQUIRED)
        {
            return;
        }

        m_popUp = new PopUpConfig();
        m_popUp.m_dressingType = PopupDressingType.GENERIC_LARGE_POPUP;
        m_popUp.m_closingOptions = PopUpClosingOption.TAP_DECISION_BUTTONS;
        m_popUp.m_priority = PopUpPriority.HIGH;
        m_popUp.m_firstButton = new PopUpButtonConfig(m_localButtonText, OnLocalPressed, PopUpButtonColor.GREEN);
        m_popUp.m_secondButton = new PopUpButtonConfig(m_cloudButtonText, OnCloudPressed, PopUpButtonColor.YELLOW);
        m_popUp.SetTitleText(m_titleText);
        m_popUp.SetBodyText(m_bodyText);
        PopUpManager.Instance.OpenPopUp(m_popUp);
    }

    private void OnLocalPressed()
    {
        ArgoManager.Instance.ResolveConflictToLocal();
        Resolved();
    }

    private void OnCloudPressed()
    {
        ArgoManager.Instance.ResolveConflictToCloud();
        Resolved();
    }

    private void Resolved()
    {
        m_popUp = null;
        if (DataSelectionResolved != null)
        {
            DataSelectionResolved();
        }
    }
}
