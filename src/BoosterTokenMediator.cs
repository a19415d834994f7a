/*
 * Keeps two booster-token panels in step with game messages: one panel for the booster screen and
 * one shown with work orders. Message subscriptions are made in Awake and removed in OnDestroy, so
 * they stay live while the component is disabled. Timer updates go to both panels whether or not
 * they are visible. Visibility is switched only by turning whole GameObjects on or off.
 */
using UnityEngine;

public class BoosterTokenMediator : MonoBehaviour
{
    [SerializeField]
    private BoosterTokenPanel m_boosterTokenPanel;
    [SerializeField]
    private BoosterTokenPanel m_workOrderBoosterToken;

    private MessageService m_messageService;

    private void Awake()
    {
        m_messageService = ServiceLocator.GetService<MessageService>();
        m_messageService.Subscribe("SHOW_WORKORDERS", ShowPanelHandler);
        m_messageService.Subscribe("HIDE_MAIN_MENU", HidePanelHandler);
        m_messageService.Subscribe("SHOW_BOOSTER_MACHINE_PANEL", ShowPanelHandler);
        m_messageService.Subscribe("HIDE_BOOSTER_MACHINE_PANEL", HidePanelHandler);
        m_messageService.Subscribe("UPDATE_BOOSTER_TOKEN_TIMERS", UpdateBoosterTokenTimersHandler);
        m_messageService.Subscribe("SHOW_BOOSTER_TOKEN_IN_BOOSTER_SCREEN", ShowTokenInBoosterScreen);
    }

    private void OnDestroy()
    {
        m_messageService.Unsubscribe("SHOW_WORKORDERS", ShowPanelHandler);
        m_messageService.Unsubscribe("HIDE_MAIN_MENU", HidePanelHandler);
        m_messageService.Unsubscribe("SHOW_BOOSTER_MACHINE_PANEL", ShowPanelHandler);
        m_messageService.Unsubscribe("HIDE_BOOSTER_MACHINE_PANEL", HidePanelHandler);
        m_messageService.Unsubscribe("UPDATE_BOOSTER_TOKEN_TIMERS", UpdateBoosterTokenTimersHandler);
        m_messageService.Unsubscribe("SHOW_BOOSTER_TOKEN_IN_BOOSTER_SCREEN", ShowTokenInBoosterScreen);
    }

    private void Start()
    {
        HidePanel();
    }

    /// <summary>
    /// a_data[0] must be a BoosterTokenUIDataItem. The same wait time, token count and full flag go
    /// to both panels, so whichever one is shown next is already current.
    /// </summary>
    private void UpdateBoosterTokenTimersHandler(params object[] a_data)
    {
        BoosterTokenUIDataItem dataItem = (BoosterTokenUIDataItem)a_data[0];
        m_boosterTokenPanel.Populate(dataItem.TimeToWait, dataItem.Tokens, dataItem.HasFullBoosterTokens);
        m_workOrderBoosterToken.Populate(dataItem.TimeToWait, dataItem.Tokens, dataItem.HasFullBoosterTokens);
    }

    private void HidePanel()
    {
        m_boosterTokenPanel.gameObject.SetActive(false);
        m_workOrderBoosterToken.gameObject.SetActive(true);
    }

    /// <summary>
    /// Sets the same states as HidePanel: the booster-screen panel off and the work-order panel on.
    /// </summary>
    private void ShowPanelHandler(params object[] a_data)
    {
        m_boosterTokenPanel.gameObject.SetActive(false);
        m_workOrderBoosterToken.gameObject.SetActive(true);
    }

    /// <summary>
    /// Only turns the booster-screen panel on; the work-order panel keeps whatever state it had.
    /// </summary>
    private void ShowTokenInBoosterScreen(params object[] a_data)
    {
        m_boosterTokenPanel.gameObject.SetActive(true);
    }

    private void HidePanelHandler(params object[] a_data)
    {
        HidePanel();
    }
}
