/*
 * Drives a delivery run by reacting to GameStateMachine state changes and to finish line, stack
 * and vehicle events, turning them into manager calls or further state changes. Ready states
 * activate the gameplay objects and build the run: InitiliseRun loads the environment's asset
 * group when the environment changes, CreateRun builds the map from repository data and vendor
 * materials, and SetVehicleStack sets up the vehicle and package stack. Play, pause, fail and
 * complete states pause or resume the moving systems, menu states deactivate them, and outcomes
 * are sent to analytics.
 */
using AssetBundleManagement;
using UnityEngine;

/// <summary>
/// Listens for events from various managers, and interprets them, then calculates
/// and triggers the outcome.  This reduces coupling between managers.
/// </summary>
public class GameplayCoordinator : MonoBehaviour
{
    [SerializeField] private WorkOrderRepository m_workOrderRepository;
    [SerializeField] private StackManager m_stackManager;
    [SerializeField] private MapGenerator m_mapGenerator;
    [SerializeField] private VehicleManager m_vehicleManager;
    [SerializeField] private BoosterManager m_powerupManager;
    [SerializeField] private LostPackageManager m_lostPackageManager;
    [SerializeField] private TransactionManager m_transactionManager;
    [SerializeField] private UpgradeManager m_upgradeManger;
    [SerializeField] private GameStateMachine m_gameStateMachine;
    [SerializeField] private CameraManager m_cameraManager;
    [SerializeField] private DistanceCounter m_distanceCounter;
    [SerializeField] private Timer m_runTimer;
    [SerializeField] private GamePlayManager m_gamePlayManager;
    [SerializeField] private CosmeticsManager m_cosmeticsManager;
    [SerializeField] private StackData m_stackRepository;
    [SerializeField] private ScrollingBackgroundGenerator m_scrollingBackgroundGenerator;
    [SerializeField] private MapDataRepository m_mapRepository;
    [SerializeField] private EnvironmentRepository m_environmentRepository;
    [SerializeField] private OrderBoardManager m_orderBoardManager;
    [SerializeField] private CharacterData m_characterData;
    

    /// <summary>
    /// Environment of the last built run; InitiliseRun compares against it to decide whether to
    /// load a new group, and CreateRun updates it. It starts as JUNGLE, so a first jungle work
    /// order goes straight to CreateRun(true) without calling LoadGroup.
    /// </summary>
    private EnvironmentType m_activeEnvironment = EnvironmentType.JUNGLE;
    
    private float m_currentStackFreezeSeconds;
    
    
    private MessageService m_messageService;
    private GameConfigService m_gameConfigService;
    private GamePlayerService m_gamePlayerService;
    private AssetService m_assetService;

    /// <summary>
    /// Set from the load result in CreateRun; the previous environment group is unloaded before a
    /// new load only while this is true.
    /// </summary>
    private bool m_isGroupLoaded;
    private AssetBundleManagement.AssetLoader m_assetLoader;
    private AssetBundleManagement.AssetVendor m_assetVendor;
    
    /// <summary>
    /// Also set from the load result in CreateRun; after the first successful build, later tutorial
    /// ready states skip InitiliseRun and only set up the vehicle and stack again.
    /// </summary>
    private bool m_isTutorialRunInitialised;
    private Coroutine m_gameOverWaitCoroutine;
    
    private void Awake()
    {
        m_messageService = ServiceLocator.GetService<MessageService>();
        m_gameConfigService = ServiceLocator.GetService<GameConfigService>();
        m_gamePlayerService = ServiceLocator.GetService<GamePlayerService>();
        m_assetLoader = ServiceLocator.GetService<AssetBundleManagement.AssetLoader>();
        m_assetVendor = ServiceLocator.GetService<AssetBundleManagement.AssetVendor>();
    }
    
    private void Start()
    {
        SetInitialPlayerLevel();
    }

    /// <summary>
    /// Treats any stored level below 1 as unset: level 0 becomes 1 and is saved, while level 3
    /// returns without saving.
    /// </summary>
    private void SetInitialPlayerLevel()
    {
        if (m_gamePlayerService.Data.PlayerLevel >= 1)
        {
            return;
        }

        m_gamePlayerService.Data.PlayerLevel = 1;
        m_gamePlayerService.Save();
    }

    //When mobile application is paused
    private void OnApplicationPause(bool a_isPaused)
    {
        // Acts when Unity reports the application is no longer paused; a run in GAME_PLAY or
        // TUTORIAL_PLAY is moved to GAME_PAUSE, tutorial included, so the player comes back to the
        // pause state.
        if (!a_isPaused)
        {
            if (m_gameStateMachine.CurrentState == GameState.GAME_PLAY 
                || m_gameStateMachine.CurrentState == GameState.TUTORIAL_PLAY)
            {
                m_gameStateMachine.ChangeState(GameState.GAME_PAUSE);
            }
        }
    }

    #region FINISH LINE LOGIC
    /// <summary>
    /// The order of checks matters: a tutorial run always completes, a run already in GAME_FAIL is
    /// left alone, and otherwise GAME_COMPLETE is entered only if the GamePlayManager has not
    /// already triggered game over, so a finish line crossing after a loss cannot turn it into a
    /// win.
    /// </summary>
    public void RunCompleteHandler()
    {
        if (m_gameStateMachine.CurrentState == GameState.TUTORIAL_PLAY)
        {
            m_gameStateMachine.ChangeState(GameState.TUTORIAL_COMPLETE);
            return;
        }

        if (m_gameStateMachine.CurrentState == GameState.GAME_FAIL)
        {
            return;
        }

        if (m_gamePlayManager.IsGameOverTriggered == false)
        {
            m_gameStateMachine.ChangeState(GameState.GAME_COMPLETE);
        }
    }

    /// <summary>
    /// All event subscriptions follow enable and disable; FinishLine.OnRunComplete is a static
    /// event, so removing the handler in OnDisable is what stops calls reaching a disabled or
    /// destroyed coordinator.
    /// </summary>
    private void OnEnable()
    {
        FinishLine.OnRunComplete += RunCompleteHandler;
        m_stackManager.LastPackageHitFloor += LastPackageHitFloorHandler;
        m_vehicleManager.Stopped += VehicleStoppedHandler;
        m_vehicleManager.UpsideDown += VehicleUpsideDownHandler;
        m_gameStateMachine.StateChange += StateChangeHandler;
    }

    private void OnDisable()
    {
        FinishLine.OnRunComplete -= RunCompleteHandler;
        m_stackManager.LastPackageHitFloor -= LastPackageHitFloorHandler;
        m_vehicleManager.Stopped -= VehicleStoppedHandler;
        m_vehicleManager.UpsideDown -= VehicleUpsideDownHandler;
        m_gameStateMachine.StateChange -= StateChangeHandler;
    }

    /// <summary>
    /// Any vehicle stop outside TUTORIAL_COMPLETE leads to MENU_SUMMARY, whatever the current state
    /// is.
    /// </summary>
    private void VehicleStoppedHandler()
    {
        ///Tutorial logic
        if (m_gameStateMachine.CurrentState == GameState.TUTORIAL_COMPLETE)
        {
            m_gameStateMachine.ChangeState(GameState.TUTORIAL_OUTRO);
            return;
        }
        m_gameStateMachine.ChangeState(GameState.MENU_SUMMARY);
    }
    
    /// <summary>
    /// Ignored once a run or tutorial is complete, so flipping over after finishing does not count
    /// against the player.
    /// </summary>
    private void VehicleUpsideDownHandler()
    {
        if (m_gameStateMachine.CurrentState == GameState.GAME_COMPLETE || m_gameStateMachine.CurrentState == GameState.TUTORIAL_COMPLETE)
        {
            return;
        }

        m_gamePlayManager.RoofRackHitGround();
    }

    /// <summary>
    /// Once a run is complete the last package landing changes nothing. Otherwise an upside-down
    /// vehicle on the road is reported as a roof rack hit rather than a package loss.
    /// </summary>
    private void LastPackageHitFloorHandler()
    {
        if (m_gameStateMachine.CurrentState == GameState.GAME_COMPLETE || m_gameStateMachine.CurrentState == GameState.TUTORIAL_COMPLETE)
        {
            return;
        }
        
        if (m_vehicleManager.IsUpsideDownOnTheRoad())
        {
            m_gamePlayManager.RoofRackHitGround();
        }
        else
        {
            m_gamePlayManager.LastPackageLost();
        }
    }
    
    #endregion

    #region STATE LOGIC

    /// <summary>
    /// Every GameState value is listed, with empty cases where this coordinator has nothing to do,
    /// so an unlisted state throws ArgumentOutOfRangeException. LOAD sends SHOW_LOADING_PANEL with
    /// false and TUTORIAL_LOAD with true, while SetVehicleStack later sends LOADING_COMPLETE.
    /// </summary>
    private void StateChangeHandler(GameState a_newState)
    {
        switch (a_newState)
        {
            case GameState.LOAD:
                m_messageService.Send("SHOW_LOADING_PANEL", false);
                break;
            case GameState.TUTORIAL_INTRO:
                break;
            case GameState.TUTORIAL_LOAD:
                m_messageService.Send("SHOW_LOADING_PANEL", true);
                break;
            case GameState.TUTORIAL_READY:
                TutorialReadyState();
                break;
            case GameState.TUTORIAL_START:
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
                MenuWorkOrderSelectState();
                break;
            case GameState.MENU_VEHICLE_UPGRADE:
                break;
            case GameState.MENU_VEHICLE_COSMETICS:
                break;
            case GameState.MENU_BOOSTER_MACHINE:
                BoosterMachineState();
                break;
            case GameState.MENU_SHOP:
                break;
            case GameState.MENU_LEADERBOARD:
                break;
            case GameState.MENU_SETTINGS:
                break;
            case GameState.GAME_READY:
                GameReadyState();
                break;
            case GameState.GAME_COUNTDOWN:
                GameCountdownState();
                break;
            case GameState.GAME_PLAY:
                GamePlayState();
                break;
            case GameState.GAME_PAUSE:
                GamePauseState();
                break;
            case GameState.GAME_FAIL:
                GameFailState();
                break;
            case GameState.GAME_COMPLETE:
                GameCompleteState();
                break;
            case GameState.MENU_SUMMARY:
                MenuSummaryState();
                break;
            case GameState.VIP:
                break;
            default:
                throw new System.ArgumentOutOfRangeException(nameof(a_newState), a_newState, null);
        }
    }

    /// <summary>
    /// The tutorial work order is made active before the run is built because CreateRun reads
    /// GetActiveWorkOrder rather than its argument. The first ready state goes through
    /// InitiliseRun, which may load assets; once m_isTutorialRunInitialised is true, only the
    /// vehicle upgrade and stack are set up again on the already built map.
    /// </summary>
    private void TutorialReadyState()
    {
        ActivateGamePlayObjects();
        m_vehicleManager.IsActive = false;
        m_vehicleManager.Reset();
        m_stackManager.Reset();
        var workOrderData = m_workOrderRepository.GetTutorialWorkOrder();
        m_gamePlayManager.SetActiveWorkOrder(workOrderData);
        if (m_isTutorialRunInitialised)
        {
            SetVehicleStack(workOrderData);
        }
        else
        {
            InitiliseRun(workOrderData);
        }
    }

    /// <summary>
    /// Unlike GamePlayState, the map generator is not unpaused here, and the stack is thawed
    /// against the vehicle before the vehicle becomes active.
    /// </summary>
    private void TutorialPlayState()
    {
        m_vehicleManager.UnPause();
        m_stackManager.UnPause();
        m_stackManager.ThawStack(m_vehicleManager);
        m_scrollingBackgroundGenerator.UnPause();
        m_vehicleManager.IsActive = true;
    }

    private void TutorialCompleteState()
    {
        m_cameraManager.SetRunComplete();
        m_vehicleManager.SetRunComplete();
    }

    private void TutorialOutroState()
    {
        DeActivateGamePlayObjects();
    }
    
    private void MenuWorkOrderSelectState()
    {
        DeActivateGamePlayObjects();
    }

    private void BoosterMachineState()
    {
        DeActivateGamePlayObjects();
    }

    /// <summary>
    /// Reads the work order already set on the GamePlayManager; the run timer is paused so no time
    /// counts before play starts.
    /// </summary>
    private void GameReadyState()
    {
        ActivateGamePlayObjects();
        m_runTimer.Pause();
        var workOrderData = m_gamePlayManager.GetActiveWorkOrder();
        InitiliseRun(workOrderData);
        m_cosmeticsManager.GenerateVehicleAtlas();
        m_scrollingBackgroundGenerator.UnPause();
    }

    /// <summary>
    /// The vehicle stays inactive during the countdown, and the distance counter aims at the end
    /// position of the map built in the ready state.
    /// </summary>
    private void GameCountdownState()
    {
        m_vehicleManager.IsActive = false;
        m_distanceCounter.TargetPosition = m_mapGenerator.GetRunEndPosition();
    }

    /// <summary>
    /// Resumes every system that GamePauseState pauses before the vehicle becomes active, then
    /// refreshes the lost package lock state before spawning one.
    /// </summary>
    private void GamePlayState()
    {
        m_mapGenerator.UnPause();
        m_vehicleManager.UnPause();
        m_stackManager.UnPause();
        m_scrollingBackgroundGenerator.UnPause();
        m_vehicleManager.IsActive = true;
        m_lostPackageManager.UpdateLockState();
        m_lostPackageManager.SpawnLostPackage();
    }

    private void GamePauseState()
    {
        m_mapGenerator.Pause();
        m_vehicleManager.Pause();
        m_stackManager.Pause();
        m_scrollingBackgroundGenerator.Pause();
    }

    /// <summary>
    /// Pauses the vehicle, stack and background but not the map generator. The analytics call
    /// passes the stored fail result and zero and false in the positions where GameCompleteState
    /// passes the delivered amount, lost package found and special package delivered values.
    /// </summary>
    private void GameFailState()
    {
        m_vehicleManager.Pause();
        m_stackManager.Pause();
        m_scrollingBackgroundGenerator.Pause();
        m_vehicleManager.IsActive = false;
        AnalyticsHelper.Instance.LogWorkOrderComplete(m_gamePlayManager.GetActiveWorkOrder(), m_stackManager, m_gameConfigService,
            m_powerupManager, m_runTimer, AnalyticsHelper.LastFailResult, 0, false, false, m_gamePlayManager.HasSpecialPackage,
            AnalyticsHelper.IsRewardedAdWatched, m_vehicleManager);
    }

    /// <summary>
    /// Analytics are logged only when the saved special package counter is above zero, after it is
    /// decremented and saved: a counter of 2 becomes 1 and logs a win, while a counter of 0 logs
    /// nothing.
    /// </summary>
    private void GameCompleteState()
    {
        m_cameraManager.SetRunComplete();
        m_vehicleManager.SetRunComplete();
        if (m_gamePlayerService.Data.SpecialPackageCounter > 0)
        {
            m_gamePlayerService.Data.SpecialPackageCounter--;
            m_gamePlayerService.Save();
            AnalyticsHelper.Instance.LogWorkOrderComplete(m_gamePlayManager.GetActiveWorkOrder(), m_stackManager, m_gameConfigService, m_powerupManager, 
                m_runTimer, RunResult.WIN, m_gamePlayManager.PackagesDeliveredAmount, m_gamePlayManager.IsLostPackageFound, 
                m_gamePlayManager.IsSpecialPackageDelivered, m_gamePlayManager.HasSpecialPackage, AnalyticsHelper.IsRewardedAdWatched, 
                m_vehicleManager);
        }
    }

    private void MenuSummaryState()
    {
        m_vehicleManager.IsActive = false;
    }
    #endregion

    #region HELPER METHODS

    /// <summary>
    /// Activation and deactivation toggle the same four objects; the scrolling background is
    /// handled only through Pause and UnPause.
    /// </summary>
    private void ActivateGamePlayObjects()
    {
        m_mapGenerator.gameObject.SetActive(true);
        m_vehicleManager.gameObject.SetActive(true);
        m_stackManager.gameObject.SetActive(true);
        m_cameraManager.gameObject.SetActive(true);
    }

    private void DeActivateGamePlayObjects()
    {
        m_vehicleManager.gameObject.SetActive(false);
        m_mapGenerator.gameObject.SetActive(false);
        m_stackManager.gameObject.SetActive(false);
        m_cameraManager.gameObject.SetActive(false);
    }

    /// <summary>
    /// Group names are the lowercase environment enum name, so JUNGLE becomes jungle. On an
    /// environment change the old group is unloaded only if the last load succeeded, and CreateRun
    /// runs as the LoadGroup callback with its result; when the environment matches,
    /// CreateRun(true) runs at once, so the build happens now or later depending on this branch.
    /// </summary>
    private void InitiliseRun(WorkOrderData a_workOrderData)
    {
        if (m_activeEnvironment != a_workOrderData.EnvironmentType)
        {
            if (m_isGroupLoaded)
            {
                m_assetLoader.UnloadGroup(m_activeEnvironment.ToString().ToLower());
            }
            var environment = a_workOrderData.EnvironmentType.ToString().ToLower();
            m_assetLoader.LoadGroup(environment, CreateRun);
        }
        else
        {
            CreateRun(true);
        }
    }

    /// <summary>
    /// Both flags take the load result, and the run is still built when it is false. Map,
    /// environment and character data all come from the GamePlayManager's active work order, so
    /// that must be set before InitiliseRun is called.
    /// </summary>
    private void CreateRun(bool a_result)
    {
        m_isTutorialRunInitialised = m_isGroupLoaded = a_result;
        var activeWorkOrder = m_gamePlayManager.GetActiveWorkOrder();
        m_activeEnvironment = activeWorkOrder.EnvironmentType;

        var mapData = m_mapRepository.GetMapDataByID(activeWorkOrder.MapID);
        var environmentData = GetEnvironmentData(activeWorkOrder);
        var character = m_characterData.GetCharacterByName(activeWorkOrder.CharacterName);
        var characterSpriteData = new CharacterSpriteData
        {
            CharacterSprite = character.Sprite,
            HouseSprite = character.HouseSprite
        };
        m_mapGenerator.Load(environmentData, mapData, characterSpriteData);
        SetVehicleStack(activeWorkOrder);
    }
    
    /// <summary>
    /// The upgrade level is applied and the GamePlayManager reset before the stack is set up. The
    /// special package index stays -1 unless the work order is on the order board and its player
    /// slot has a special package; board index 2 with SpecialPackageIndex 3 passes 3. The board
    /// index is used directly into SlotData, so slot data must cover it.
    /// </summary>
    private void SetVehicleStack(WorkOrderData a_workOrderData)
    {
        SetVehicleUpgradeLevel(a_workOrderData);
        m_gamePlayManager.Reset();
        
        var stack = m_stackRepository.GetStackByID(a_workOrderData.StackID);
        var specialPackageIndex = -1;
        var workOrderIndex = m_orderBoardManager.GetWorkOrderIndexById(a_workOrderData.ID);
        if (workOrderIndex >= 0)
        {
            var playerSlotData = m_gamePlayerService.Data.SlotData[workOrderIndex];
            specialPackageIndex =
                playerSlotData.HasSpecialPackage ? playerSlotData.SpecialPackageIndex : specialPackageIndex;
        }
        
        m_stackManager.SetupStack(stack, specialPackageIndex);
        // Sent at the end of every build path, including tutorial rebuilds that skip map loading.
        m_messageService.Send("LOADING_COMPLETE");
    }

    /// <summary>
    /// Writes materials fetched by name from the asset vendor onto the object the environment
    /// repository returns, so the environment's asset group should already be loaded. Entries 0 and
    /// 1 receive the background and midground materials, so ScrollingBackgroundsData needs at least
    /// two entries or the indexer throws.
    /// </summary>
    private EnvironmentData GetEnvironmentData(WorkOrderData a_workOrderData)
    {
        var environmentData = m_environmentRepository.GetEnvironmentByType(a_workOrderData.EnvironmentType);

        environmentData.FinishMaterial = m_assetVendor.Get<Material>(GameConstants.FINISH_MATERIAL_NAME);
        environmentData.StartMaterial = m_assetVendor.Get<Material>(GameConstants.START_MATERIAL_NAME);
        environmentData.FrontMaterial = m_assetVendor.Get<Material>(GameConstants.FRONT_MATERIAL_NAME);
        environmentData.TopMaterial = m_assetVendor.Get<Material>(GameConstants.TOP_MATERIAL_NAME);
        environmentData.FrontStartMaterial = m_assetVendor.Get<Material>(GameConstants.FRONT_START_MATERIAL_NAME);
        environmentData.ScrollingBackgroundsData[0].Material =
            m_assetVendor.Get<Material>(GameConstants.BACKGROUND_MATERIAL_NAME);
        environmentData.ScrollingBackgroundsData[1].Material =
            m_assetVendor.Get<Material>(GameConstants.MIDGROUND_MATERIAL_NAME);

        return environmentData;
    }

    /// <summary>
    /// Unpauses the vehicle right after setting its upgrade level, so every stack setup leaves the
    /// vehicle unpaused whatever state came before.
    /// </summary>
    private void SetVehicleUpgradeLevel(WorkOrderData a_workOrderData)
    {
        m_vehicleManager.SetUpgradeLevel(a_workOrderData);
        m_vehicleManager.UnPause();
    }
    #endregion
}
