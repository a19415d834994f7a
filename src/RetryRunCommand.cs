/*
 * Restarts a run. If a power-up is active and the retry came from an ongoing run, a confirmation
 * popup appears first. Otherwise it goes straight to the booster machine menu when the player's
 * level has one, or restarts through GAME_READY and GAME_COUNTDOWN. The popup's handlers reuse
 * these same steps and the resume choice from ResumePlayCommand.
 */
using UnityEngine;

public class RetryRunCommand : AbstractCommand
{

    private BoosterManager m_powerupManager;
    private PopupConfiguration m_popupConfiguration;
    private LocalisationData m_localisationData;
    private TutorialManager m_tutorialManager;
    private GameStateMachine m_gameStateMachine;
    private GamePlayerService m_gamePlayerService;
    private LevelupRewardData m_levelupRewardData;
    private BoosterLauncher m_boosterLauncher;

    public RetryRunCommand(string a_targetMessage, DependencyContainer a_dependancyContainer)
        : base(a_targetMessage, a_dependancyContainer)
    {
        m_powerupManager = a_dependancyContainer.Get<BoosterManager>();
        m_popupConfiguration = a_dependancyContainer.Get<PopupConfiguration>();
        m_localisationData = a_dependancyContainer.Get<LocalisationData>();
        m_tutorialManager = a_dependancyContainer.Get<TutorialManager>();
        m_gameStateMachine = a_dependancyContainer.Get<GameStateMachine>();
        m_gamePlayerService = a_dependancyContainer.Get<GamePlayerService>();
        m_levelupRewardData = a_dependancyContainer.Get<LevelupRewardData>();
        m_boosterLauncher = a_dependancyContainer.Get<BoosterLauncher>();
    }

    protected override void Execute(object[] a_data)
    {
        // a_data[0] says whether the retry was pressed during a run. It gates both the warning
        // popup and the unpausing below.
        bool isComesFromRun = (bool)a_data[0];
        int playerLevel = m_gamePlayerService.GetPlayerLevel();
        bool isBoosterMachineAvalable = m_levelupRewardData.IsBoosterMachineAvalable(playerLevel);


        // Example: with a power-up active but a retry not from a run, the popup is skipped and
        // control falls through to the booster check.
        if (m_powerupManager.IsPowerUpActive && isComesFromRun)
        {
            ShowPowerUpWarningPopup();
        }
        else if (isBoosterMachineAvalable)
        {
            ChangeBoosterMachineState();
        }
        else
        {
            RestartState();
        }

        // Unpausing happens even when the popup is shown, before the player has answered it.
        if (isComesFromRun)
        {
            m_boosterLauncher.SetPaused(false);
        }
    }

    private void ShowPowerUpWarningPopup() 
    {
        // No resumes play and yes goes on to the booster machine, or restarts the run at levels
        // without the machine.
        m_popupConfiguration.AlertPopup(m_localisationData.PopupAreYouSure, m_localisationData.PopupLooseConsumables,
        m_localisationData.PopupButtonNo, m_localisationData.PopupButtonYes, ResumeButtonHandler, ConfirmRetryHandler);
    }

    private void ConfirmRetryHandler()
    {
        // The level is checked again when Yes is pressed, rather than reusing the value computed
        // in Execute.
        if (m_levelupRewardData.IsBoosterMachineAvalable(m_gamePlayerService.GetPlayerLevel()))
        {
            ChangeBoosterMachineState();
        }
        else
        {
            RestartState();
        }
    }

    private void ChangeBoosterMachineState()
    {
        m_gameStateMachine.ChangeState(GameState.MENU_BOOSTER_MACHINE, false);
        AnalyticsHelper.Instance.UpdateScreen(AnalyticsHelper.ScreenName.RESTART_CONFIRM);
    }

    private void RestartState()
    {
        // Passes through GAME_READY and then moves straight on to GAME_COUNTDOWN, the same
        // ready-then-countdown order used after loading.
        m_gameStateMachine.ChangeState(GameState.GAME_READY, false);
        m_gameStateMachine.ChangeState(GameState.GAME_COUNTDOWN, false);
        AnalyticsHelper.Instance.UpdateScreen(AnalyticsHelper.ScreenName.RESTART_CONFIRM);
    }

    private void ResumeButtonHandler()
    {
        GameState gameStateTarget = m_tutorialManager.IsRetryFromTutorial ? GameState.TUTORIAL_LOAD : GameState.GAME_PLAY;
        m_gameStateMachine.ChangeState(gameStateTarget, false);
    }
}
