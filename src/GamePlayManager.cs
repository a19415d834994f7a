using UnityEngine;

/// <summary>
/// Holds the active work order and a run's results, moves the run on when its timers finish, and
/// fails the run once on a crash, a lost last package or a time out.
/// </summary>
public class GamePlayManager : MonoBehaviour
{
    [SerializeField] private GameStateMachine m_gameStateMachine;
    [SerializeField] private CountdownTimer m_countdownTimer;
    [SerializeField] private RunTimer m_runTimer;
    [SerializeField] private VehicleManager m_vehicleManager;
    [SerializeField] private CameraManager m_cameraManager;
    [SerializeField] private LostPackageManager m_lostPackageManager;
    /// <summary>
    /// Seconds the Extra Time upgrade adds to every work order's time limit.
    /// </summary>
    [SerializeField] private float m_extraTimeSeconds = 10f;
    /// <summary>
    /// Seconds between a fail and the game over, while the car stops and the packages topple.
    /// </summary>
    [SerializeField] private float m_gameOverDelaySeconds = 2f;

    private WorkOrderData m_activeWorkOrder;
    private MessageService m_messageService;
    private GameConfigService m_gameConfigService;

    public bool IsGameOverTriggered { get; private set; }
    public bool HasSpecialPackage { get; set; }
    public bool IsLostPackageFound { get; set; }
    public bool IsSpecialPackageDelivered { get; set; }
    public int PackagesDeliveredAmount { get; set; }
    public int CoinsEarnedAmount { get; set; }

    /// <summary>
    /// True while the player owns the Bonus Gold upgrade.
    /// </summary>
    public bool IsExtraCoinsActive { get { return IsUpgradeOwned<UpgradeBonusGoldNonConsumable>(); } }

    private void Awake()
    {
        m_messageService = ServiceLocator.GetService<MessageService>();
        m_gameConfigService = ServiceLocator.GetService<GameConfigService>();
    }

    private void OnEnable()
    {
        m_countdownTimer.OnComplete += CountdownCompleteHandler;
        m_runTimer.OnComplete += RunTimeOutHandler;
    }

    private void OnDisable()
    {
        m_countdownTimer.OnComplete -= CountdownCompleteHandler;
        m_runTimer.OnComplete -= RunTimeOutHandler;
    }

    public void SetActiveWorkOrder(WorkOrderData a_workOrderData)
    {
        m_activeWorkOrder = a_workOrderData;
    }

    public WorkOrderData GetActiveWorkOrder()
    {
        return m_activeWorkOrder;
    }

    /// <summary>
    /// The order's time limit, plus m_extraTimeSeconds with the Extra Time upgrade: 60 becomes 70.
    /// </summary>
    public float GetTimeLimit()
    {
        return m_activeWorkOrder.TimeLimit + (IsUpgradeOwned<UpgradeExtraTimeNonConsumable>() ? m_extraTimeSeconds : 0f);
    }

    /// <summary>
    /// The per-run reset: clears the results and the game over (a pending one included), and puts
    /// the vehicle, camera and lost package back for a new run.
    /// </summary>
    public void Reset()
    {
        CancelInvoke();
        IsGameOverTriggered = HasSpecialPackage = IsLostPackageFound = IsSpecialPackageDelivered = false;
        PackagesDeliveredAmount = CoinsEarnedAmount = 0;
        // The menu resets with the vehicle put away (its parts are found only while it is active):
        // it stops driving, so a stop begun at the tutorial's finish does not end the next run.
        m_vehicleManager.IsActive = false;
        if (m_vehicleManager.gameObject.activeInHierarchy)
        {
            m_vehicleManager.Reset();
        }
        m_cameraManager.Reset();
        m_lostPackageManager.Reset();
    }

    /// <summary>
    /// The crash: the car is wrecked where it lies.
    /// </summary>
    public void RoofRackHitGround()
    {
        FailRun(RunResult.CRASH_FAIL);
    }

    public void LastPackageLost()
    {
        FailRun(RunResult.PACKAGE_FAIL);
    }

    private void CountdownCompleteHandler()
    {
        m_gameStateMachine.ChangeState(GameState.GAME_PLAY);
    }

    private void RunTimeOutHandler()
    {
        FailRun(RunResult.TIME_FAIL);
    }

    /// <summary>
    /// Only the first fail of a run counts; later ones (the upside-down check repeats every frame)
    /// are ignored until Reset. A time out or a lost package topples the stack and brakes the car
    /// to a stop before the game over.
    /// </summary>
    private void FailRun(RunResult a_runResult)
    {
        if (IsGameOverTriggered)
        {
            return;
        }

        AnalyticsHelper.LastFailResult = a_runResult;
        IsGameOverTriggered = true;
        if (a_runResult == RunResult.CRASH_FAIL)
        {
            m_vehicleManager.WreckCar();
        }
        else
        {
            m_messageService.Send("BRING_CAR_TO_A_STOP");
        }

        Invoke(nameof(GameOver), m_gameOverDelaySeconds);
    }

    private void GameOver()
    {
        m_gameStateMachine.ChangeState(GameState.GAME_FAIL);
    }

    private bool IsUpgradeOwned<T>() where T : GCNonConsumableGameItem
    {
        GameItemsConfig temp_gameItemsConfig = m_gameConfigService.GameItemConfig;
        return temp_gameItemsConfig.GameItemsDataList.Exists(a_item => a_item is T && temp_gameItemsConfig.IsItemOwned(a_item));
    }
}
