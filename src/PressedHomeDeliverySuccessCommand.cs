/*
 * Closes the delivery success screen by returning to work order selection. It then reports the
 * results screen with whether a share was attempted, updates the tracked screen and turns advert
 * audio back on.
 */
using System.Collections.Generic;
using UnityEngine;

public class PressedHomeDeliverySuccessCommand : AbstractCommand
{
    private TutorialManager m_tutorialManager;
    private GameStateMachine m_gameStateMachine;
    private GameConfigService m_gameConfigService;
    private BoosterManager m_powerupManager;
    private RunTimer m_runTimer;
    private GamePlayManager m_gamePlayManager;
    /// <summary>
    /// Resolved from the container in the constructor; Execute sends AD_AUDIO_ACTIVE through this
    /// field.
    /// </summary>
    private MessageService m_messageService;
    private StackManager m_stackManager;
    private VehicleManager m_vehicleManager;

    public PressedHomeDeliverySuccessCommand(string a_targetMessage, DependencyContainer a_dependancyContainer) : base(a_targetMessage, a_dependancyContainer)
    {
        m_tutorialManager = a_dependancyContainer.Get<TutorialManager>();
        m_gameStateMachine = a_dependancyContainer.Get<GameStateMachine>();
        m_gameConfigService = a_dependancyContainer.Get<GameConfigService>();
        m_powerupManager = a_dependancyContainer.Get<BoosterManager>();
        m_runTimer = a_dependancyContainer.Get<RunTimer>();
        m_gamePlayManager = a_dependancyContainer.Get<GamePlayManager>();
        m_messageService = a_dependancyContainer.Get<MessageService>();
        m_stackManager = a_dependancyContainer.Get<StackManager>();
        m_vehicleManager = a_dependancyContainer.Get<VehicleManager>();
    }

    protected override void Execute(object[] a_data)
    {
        m_gameStateMachine.ChangeState(GameState.MENU_WORKORDER_SELECT, false);

        // The share flag is logged under the key "share" as a lowercase string; for example, True
        // becomes "true".
        Dictionary<string, object> analyticsResultTable = new Dictionary<string, object>();
        analyticsResultTable.Add("share", AnalyticsHelper.IsShareAttempt.ToString().ToLower());
        AnalyticsHelper.Instance.LogEvent(AnalyticsHelper.EventName.SCREEN_RESULTS, analyticsResultTable);
        AnalyticsHelper.Instance.UpdateScreen(AnalyticsHelper.ScreenName.CONTINUE);
        // Cleared after logging, so the next results screen reports no share unless another share
        // is attempted.
        AnalyticsHelper.IsShareAttempt = false;

        // Sends true, the counterpart of the false sent before the rewarded advert requests.
        m_messageService.Send("AD_AUDIO_ACTIVE", new object[] { true});
    }
}
