/*
 * Runs the tutorial flow around the game state machine: button events raised by the tutorial
 * manager change state, buy the lost-package slot or open the shop, and each state change first
 * hides any tutorial tip and then runs that state's step. Steps log onboarding analytics, play
 * intro and outro animations, show tip popups, track the retry flag and unload the tutorial asset
 * bundle group on work-order selection. Services are fetched in Awake, and handlers are attached
 * in OnEnable and removed in OnDisable.
 */
using AssetBundleManagement;
using AssetBundleManagement.ConfigData;
using UnityEngine;

public class TutorialCoordinator : MonoBehaviour
{
    [SerializeField] private GameplayCoordinator m_gameplayCoordinator;
    [SerializeField] private CameraManager m_cameraManager;
    [SerializeField] private VehicleManager m_vehicleManager;
    [SerializeField] private EngineRpmSound m_engineRpmSound;
    [SerializeField] private LostPackageManager m_lostPackageManager;
    [SerializeField] private TutorialManager m_tutorialManager;
    [SerializeField] private GameStateMachine m_gameStateMachine;
    [SerializeField] private UpgradeManager m_upgradeManager;
    [SerializeField] private LevelupRewardData m_levelupRewardData;
    [SerializeField] private AssetBundleGroup m_tutorialAssetBundleGroup;

    private DeliverySuccessUIDataItem m_deliverySuccessItem;

    private MessageService m_messageService;
    private GameConfigService m_gameConfigService;
    private GameBalanceService m_gameBalanceService;
    private GamePlayerService m_gamePlayerService;
    private AssetLoader m_assetLoader;

    private void Awake()
    {
        m_gameBalanceService = ServiceLocator.GetService<GameBalanceService>();
        m_gameConfigService = ServiceLocator.GetService<GameConfigService>();
        m_gamePlayerService = ServiceLocator.GetService<GamePlayerService>();
        m_assetLoader = ServiceLocator.GetService<AssetLoader>();

        SubscribeMessageService();
    }

    private void SubscribeMessageService()
    {
        // Only fetches the message service; no message subscriptions are made here.
        m_messageService = ServiceLocator.GetService<MessageService>();
    }

    private void OnEnable()
    {
        m_gameStateMachine.StateChange += StateChangeHandler;
        m_tutorialManager.TutorialStoryRunOkayPressed += TutorialStartPressedHandler;
        m_tutorialManager.TutorialRequestPressed += TutorialRequestPressedHandler;
        m_tutorialManager.TutorialLostPackagePressed += TutorialLostPackagePressedHandler;
        m_tutorialManager.TutorialShopPressed += TutorialShopPressedHandler;
        m_tutorialManager.TutorialUpgradesPressed += TutorialUpgradesPressedHandler;
    }

    private void OnDisable()
    {
        m_gameStateMachine.StateChange -= StateChangeHandler;
        m_tutorialManager.TutorialStoryRunOkayPressed -= TutorialStartPressedHandler;
        m_tutorialManager.TutorialRequestPressed -= TutorialRequestPressedHandler;
        m_tutorialManager.TutorialLostPackagePressed -= TutorialLostPackagePressedHandler;
        m_tutorialManager.TutorialShopPressed -= TutorialShopPressedHandler;
        m_tutorialManager.TutorialUpgradesPressed -= TutorialUpgradesPressedHandler;
    }

    private void TutorialUpgradesPressedHandler()
    {
        // The tutorial upgrade button moves straight to the upgrade menu state, whose step below
        // turns the level-up tip on.
        m_gameStateMachine.ChangeState(GameState.MENU_VEHICLE_UPGRADE, false);
    }

    private void TutorialShopPressedHandler()
    {
        // Opens the shop in its loot box state, tagged with the tutorial origin.
        m_messageService.Send("ON_SHOP_PRESSED", ShopState.LOOT_BOXES, Origin.TUTORIAL);
    }

    private void TutorialLostPackagePressedHandler()
    {
    }

    private void TutorialRequestPressedHandler()
    {
        string slot = m_gameConfigService.GameConfig.LostPackageSlot.m_itemID;
        // Buys one unit of the configured lost-package slot item, then refreshes the lost-package
        // lock state once the purchase call has returned.
        m_gameConfigService.GameItemConfig.PurchaseItem(slot, null, 1, true, true, false, Origin.NONE);
        m_lostPackageManager.UpdateLockState();
    }

    private void TutorialStartPressedHandler()
    {
        // Raised by the story-run okay button; moves the game into TUTORIAL_PLAY.
        m_gameStateMachine.ChangeState(GameState.TUTORIAL_PLAY, false);
    }

    private void StateChangeHandler(GameState a_newState)
    {
        // Sent on every state change before the switch, so a tip from the previous state is hidden
        // before a new one, such as the booster tip, can be shown.
        m_messageService.Send("HIDE_TUTORIAL_TIP");
        // No default case: states not listed, such as GAME_PLAY or MENU_SETTINGS, are ignored here
        // rather than throwing.
        switch (a_newState)
        {
            case GameState.LOAD:
                break;
            case GameState.TUTORIAL_INTRO:
                TutorialIntroState();
                break;
            case GameState.TUTORIAL_LOAD:
                break;
            case GameState.TUTORIAL_START:
                TutorialStartState();
                break;
            case GameState.TUTORIAL_PLAY:
                TutorialPlayState();
                break;
            case GameState.TUTORIAL_COMPLETE:
                TutorialCompleteState();
                break;
            case GameState.TUTORIAL_OUTRO:
                TutorialOutroState();
                break;
            case GameState.MENU_WORKORDER_SELECT:
                // Each entry into work-order selection tries to unload the tutorial bundle group.
                RemoveTutorialGroupAssetBundle();
                break;
            case GameState.MENU_VEHICLE_UPGRADE:
                MenuVehicleUpgradeState();
                break;
            case GameState.MENU_VEHICLE_COSMETICS:
                MenuVehicleCosmeticsState();
                break;
            case GameState.MENU_BOOSTER_MACHINE:
                MenuBoosterMachineState();
                break;
            case GameState.MENU_SHOP:
                break;
            case GameState.MENU_LEADERBOARD:
                break;
            case GameState.GAME_COUNTDOWN:
                break;
            case GameState.GAME_READY:
                break;
        }
    }

    private void RemoveTutorialGroupAssetBundle()
    {
        // Unloads only if the group's name is among the loaded bundles, so later entries into
        // work-order selection do nothing once it is gone.
        if (m_assetLoader.GetCurrentLoadedAssetBundles().ContainsKey(m_tutorialAssetBundleGroup.Name))
        {
            m_assetLoader.UnloadGroup(m_tutorialAssetBundleGroup.Name);
        }
    }

    private void TutorialIntroState()
    {
        // The intro logs the START onboarding step; the outro below logs FIRST_DELIVERY_COMPLETE.
        AnalyticsHelper.Instance.LogOnboardingStep(AnalyticsHelper.OnboardingStep.START);
        m_messageService.Send("SHOW_TUTORIAL_INTRO", TutorialAnimationType.INTRO);
    }

    private void TutorialOutroState()
    {
        AnalyticsHelper.Instance.LogOnboardingStep(AnalyticsHelper.OnboardingStep.FIRST_DELIVERY_COMPLETE);
        m_messageService.Send("SHOW_TUTORIAL_OUTRO", TutorialAnimationType.OUTRO);
    }

    private void TutorialStartState()
    {
        m_tutorialManager.ShowStoryRunPopup();
        // Set true on TUTORIAL_START and cleared in this class only by TUTORIAL_COMPLETE, so it
        // stays true through TUTORIAL_PLAY.
        m_tutorialManager.IsRetryFromTutorial = true;
    }

    private void TutorialPlayState()
    {
        m_messageService.Send("SHOW_HUD_PEDALS", m_vehicleManager, m_engineRpmSound);
        AnalyticsHelper.Instance.UpdateScreen(AnalyticsHelper.ScreenName.TUTORIAL_GAMEPLAY);
    }

    private void TutorialCompleteState()
    {
        m_tutorialManager.IsRetryFromTutorial = false;
    }

    private void MenuVehicleUpgradeState()
    {
        // The level-up tip is turned on for the upgrade screen and off for cosmetics.
        m_messageService.Send("SET_LEVEL_UP_TIP_ACTIVE", true);
    }

    private void MenuVehicleCosmeticsState()
    {
        m_messageService.Send("SET_LEVEL_UP_TIP_ACTIVE", false);
    }

    private void MenuBoosterMachineState()
    {
        int currentLevelPlayerIsAt = m_gamePlayerService.GetPlayerLevel();
        // Example: at player level 5 the booster tip pops up only if IsBoosterMachineAvalable(5)
        // returns true.
        if (m_levelupRewardData.IsBoosterMachineAvalable(currentLevelPlayerIsAt))
        {
            m_tutorialManager.ShowBoosterTipPopup();
        }
    }
}
