using IxvoVia.PopupManager;
using I2.Loc;
using UnityEngine;

/// <summary>
/// The shared failure and offline pop-ups, opened by the other handlers so those errors look the
/// same everywhere.
/// </summary>
public class GenericPopUpHandlerInstance : AbstractPopUpHandlerInstance
{
    #region Variables

    [SerializeField]
    private LocalizedString m_failureTitle;

    [SerializeField]
    private LocalizedString m_failureText;

    [SerializeField]
    private LocalizedString m_offlineTitle;

    [SerializeField]
    private LocalizedString m_offlineText;

    #endregion

    #region Public Functions

    /// <summary>
    /// Nothing to listen for: the other handlers call the Trigger functions.
    /// </summary>
    public override void Init()
    {
    }

    public void TriggerGenericFailurePopUp()
    {
        OpenGenericPopUp(m_failureTitle, m_failureText);
    }

    public void TriggerGenericOfflinePopUp()
    {
        OpenGenericPopUp(m_offlineTitle, m_offlineText);
    }

    #endregion

    #region Private Functions

    /// <summary>
    /// Closes in the default ways: its close button, a tap outside or the back key.
    /// </summary>
    private void OpenGenericPopUp(string a_title, string a_text)
    {
        PopUpConfig config = new PopUpConfig();
        config.SetTitleText(a_title);
        config.SetBodyText(a_text);
        config.m_priority = PopUpPriority.MEDIUM;
        config.m_dressingType = PopupDressingType.GENERIC_SMALL_POPUP;

        PopUpManager.Instance.OpenPopUp(config, null);
    }

    #endregion
}
