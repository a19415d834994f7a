/*
 * Turns game state changes into named messages on the shared message service. Services are fetched
 * in Awake, event handlers are attached in OnEnable and detached in OnDisable, and Start chooses
 * the first state from tutorial progress. StateChangeHandler maps each state to its messages, some
 * carrying arguments such as the vehicle manager and engine sound. The Facebook login handler
 * re-sends the current screen's message, and the data-conflict handler rebuilds the vehicle atlas
 * and returns to work-order selection.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using PriraRen.Skeleton.Argo;

public class MenuCoordinator : MonoBehaviour
{
    [SerializeField] private GameplayCoordinator m_gameplayCoordinator;
    [SerializeField] private VehicleManager m_vehicleManager;
    [SerializeField] private CosmeticsManager m_cosmeticsManager;
    [SerializeField] private TutorialManager m_tutorialManager;
    [SerializeField] private UpgradeManager m_upgradeManager;
    [SerializeField] private PopupConfiguration m_popupConfiguration;
    [SerializeField] private GameStateMachine m_gameStateMachine;
    [SerializeField] private DataConflictScreenLoader m_dataConfigScreenLoader;
    [SerializeField] private FacebookLogin m_facebookLogin;
    [SerializeField] private LootTableDataAsset m_lootTableData;
    [SerializeField] private EngineRpmSound m_engineRpmSound;

    private MessageService m_messageService;
    private GameConfigService m_gameConfigService;

    private void Awake()
    {
        // Fetched in Awake, which runs before this object's OnEnable and Start, so the handlers
        // and the first state change can use them.
        m_gameConfigService = ServiceLocator.GetService<GameConfigService>();
        m_messageService = ServiceLocator.GetService<MessageService>();
    }

    private void Start()
    {
        // Start runs after every Awake in the loaded scene, so the helper gets the state machine
        // and validation is enabled before the first state change below.
        UserPropertyEventHelper.Instance.GameStateMachine = m_gameStateMachine;

        ArgoManager.Instance.m_canRunValidation = true;

        SetInitialGameState();
    }

    private void SetInitialGameState()
    {
        // Until the STORY_RUN tutorial step is complete the game opens on TUTORIAL_INTRO; once
        // IsComplete returns true it opens on MENU_WORKORDER_SELECT instead.
        GameState initialGameState = m_tutorialManager.IsComplete(TutorialStep.STORY_RUN) == false ? GameState.TUTORIAL_INTRO : GameState.MENU_WORKORDER_SELECT;
        m_gameStateMachine.ChangeState(initialGameState, false);
    }

    private void OnEnable()
    {
        // Each subscription is undone in OnDisable, so disabling and re-enabling the component
        // never leaves a handler attached twice.
        m_gameStateMachine.StateChange += StateChangeHandler;
        m_dataConfigScreenLoader.DataSelectionResolved += DataConflictResovedHandler;
        m_facebookLogin.LogginStateChanged += OnFacebookLoginStateChange;
    }

    private void OnDisable()
    {
        m_gameStateMachine.StateChange -= StateChangeHandler;
        m_dataConfigScreenLoader.DataSelectionResolved -= DataConflictResovedHandler;
        m_facebookLogin.LogginStateChanged -= OnFacebookLoginStateChange;
    }

    private void OnFacebookLoginStateChange(FacebookLoginStatus needUpdateSettings)
    {
        // The parameter holds the new login status; the two screen checks run for every status and
        // re-send the settings or weekly leaderboard message only when that screen is current.
        if (m_gameStateMachine.CurrentState == GameState.MENU_SETTINGS)
        {
            m_messageService.Send("UPDATE_SETTINGS");
        }

        if (m_gameStateMachine.CurrentState == GameState.MENU_LEADERBOARD)
        {
            m_messageService.Send("SHOW_LEADERBOARD", LeaderboardTabs.WEEKLY);
        }

        // The connect-reward check is sent only on LoggedIn, here with false, whereas the
        // data-conflict path sends it with true.
        if (needUpdateSettings == FacebookLoginStatus.LoggedIn)
        {
            m_messageService.Send("CHECK_FB_CONNECT_REWARD", false);
        }
    }

    private void DataConflictResovedHandler()
    {
        // The atlas is regenerated before the state change; WORKORDER_SELECT_STATE is sent here
        // with (false, true), while StateChangeHandler sends it with (true, false) on entering the
        // same state.
        m_cosmeticsManager.GenerateVehicleAtlas();
        m_gameStateMachine.ChangeState(GameState.MENU_WORKORDER_SELECT, true);
        m_messageService.Send("WORKORDER_SELECT_STATE", false, true);
        m_messageService.Send("CHECK_FB_CONNECT_REWARD", true);
    }

    private void ShowTutorialTip()
    {
        // Called on every entry into MENU_WORKORDER_SELECT; the three tips are requested in this
        // fixed order.
        m_tutorialManager.ShowOrderBoardTipPopup();
        m_tutorialManager.ShowOrderDeliveryTip();
        m_tutorialManager.ShowOrderSpecialTip();
    }

    private void StateChangeHandler(GameState a_newState)
    {
        // Every GameState needs a case here: listed states with nothing to do use an empty case,
        // and any value not listed falls to default and throws.
        switch (a_newState)
        {
            case GameState.LOAD:
                break;
            case GameState.TUTORIAL_INTRO:
                break;
            case GameState.TUTORIAL_LOAD:
                break;
            case GameState.TUTORIAL_READY:
                break;
            case GameState.TUTORIAL_START:
                break;
            case GameState.TUTORIAL_PLAY:
                // Same message and arguments as GAME_READY sends; TutorialCoordinator also sends
                // it on TUTORIAL_PLAY.
                m_messageService.Send("SHOW_HUD_PEDALS", m_vehicleManager, m_engineRpmSound);
                break;
            case GameState.TUTORIAL_COMPLETE:
                m_messageService.Send("SHOW_HIDE_HUD_ANIMATION", true);
                break;
            case GameState.TUTORIAL_OUTRO:
                m_messageService.Send("HIDE_HUD_PANEL");
                break;
            case GameState.MENU_WORKORDER_SELECT:
                m_messageService.Send("MENU_SELECT_STATE");
                m_messageService.Send("WORKORDER_SELECT_STATE", true, false);
                m_messageService.Send("DETERMINE_SOCIAL_ENGAGEMENT_BUTTON");
                ShowTutorialTip();
                break;
            case GameState.MENU_VEHICLE_UPGRADE:
                // Upgrade and cosmetics states send the same refresh and differ only in the screen
                // value passed with MENU_COSMETICS_STATE.
                m_messageService.Send("UPDATE_UPGRADE_ITEMS_FOR_UPGRADE_PANEL", true, true);
                m_messageService.Send("MENU_COSMETICS_STATE", true, UpgradeCosmeticsScreen.VEHICLEUPGRADE);
                break;
            case GameState.MENU_VEHICLE_COSMETICS:
                m_messageService.Send("UPDATE_UPGRADE_ITEMS_FOR_UPGRADE_PANEL", true, true);
                m_messageService.Send("MENU_COSMETICS_STATE", true, UpgradeCosmeticsScreen.COSMETICS);
                break;
            case GameState.MENU_BOOSTER_MACHINE:
                m_messageService.Send("BOOSTER_MACHINE_STATE");
                break;
            case GameState.MENU_SHOP:
                m_messageService.Send("SHOP_STATE");
                break;
            case GameState.MENU_SETTINGS:
                m_messageService.Send("SETTINGS_STATE");
                break;
            case GameState.MENU_LEADERBOARD:
                m_messageService.Send("SHOW_LEADERBOARD", LeaderboardTabs.WEEKLY);
                break;
            case GameState.GAME_READY:
                m_messageService.Send("SHOW_HUD_PEDALS", m_vehicleManager, m_engineRpmSound);
                m_messageService.Send("HIDE_MAIN_MENU");
                m_messageService.Send("HIDE_BOOSTER_MACHINE_PANEL");
                break;
            case GameState.GAME_COUNTDOWN:
                m_messageService.Send("COUNTDOWN_STATE");
                break;
            case GameState.GAME_PLAY:
                m_messageService.Send("GAME_PLAY_STATE");
                break;
            case GameState.GAME_PAUSE:
                m_messageService.Send("GAME_PAUSE_STATE");
                break;
            case GameState.GAME_FAIL:
                m_messageService.Send("GAME_FAIL_STATE");
                break;
            case GameState.GAME_COMPLETE:
                m_messageService.Send("GAME_COMPLETE_STATE");
                break;
            case GameState.MENU_SUMMARY:
                // The HUD panel is hidden before the summary is shown, the same hide message that
                // TUTORIAL_OUTRO sends.
                m_messageService.Send("HIDE_HUD_PANEL");
                m_messageService.Send("MENU_SUMMARY_STATE", true);
                break;
            case GameState.VIP:
                break;
            default:
                // Reached only for a GameState value with no case above.
                throw new ArgumentOutOfRangeException("a_newState", a_newState, null);
        }
    }
}
