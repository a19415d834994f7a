/*
 * Wires up the game scene when it starts. Objects assigned to the serialized fields in the
 * Inspector, plus services taken from the ServiceLocator, go into one DependencyContainer, each
 * stored under the type argument of its Add call. The CommandBuilder then builds the commands from
 * that container. A LootUIItemBuilder is made here in code from five item data assets and the
 * sprite repository controller, and that one instance is shared by the shop manager and the
 * container. A new dependency needs both a serialized field and an Add line below.
 */
using AssetBundleManagement;
using UnityEngine;

/// <summary>
/// The game scene's composition root: puts every object the commands ask for into a
/// DependencyContainer, under the type each one asks for, and builds the commands.
/// </summary>
public class AppMain : MonoBehaviour
{
    /// <summary>
    /// Read by the debug options to give currency and items.
    /// </summary>
    public static TransactionManager CurrentTransactionManager { get; private set; }

    /// <summary>
    /// Receives the finished container in Build; it is not itself registered in the container.
    /// </summary>
    [SerializeField] private CommandBuilder m_commandBuilder;
    /// <summary>
    /// Used twice in Start: registered directly and wrapped by the BackButtonLogic, so both refer
    /// to the same state machine.
    /// </summary>
    [SerializeField] private GameStateMachine m_gameStateMachine;
    [SerializeField] private BoosterLauncher m_boosterLauncher;
    [SerializeField] private BoosterMachineManager m_boosterMachineManager;
    [SerializeField] private BoosterManager m_boosterManager;
    [SerializeField] private BoosterTokenManager m_boosterTokenManager;
    [SerializeField] private CameraManager m_cameraManager;
    [SerializeField] private CosmeticsManager m_cosmeticsManager;
    [SerializeField] private CountdownTimer m_countdownTimer;
    [SerializeField] private DataConflictScreenLoader m_dataConflictScreenLoader;
    [SerializeField] private DeliverySuccessUIItemBuilder m_deliverySuccessUIItemBuilder;
    [SerializeField] private EngineRpmSound m_engineRpmSound;
    [SerializeField] private FacebookLogin m_facebookLogin;
    [SerializeField] private GameOverManager m_gameOverManager;
    [SerializeField] private GamePlayManager m_gamePlayManager;
    [SerializeField] private LeaderboardScoresLoader m_leaderboardScoresLoader;
    [SerializeField] private LootBoxManager m_lootBoxManager;
    [SerializeField] private LostPackageManager m_lostPackageManager;
    [SerializeField] private NativeShareScreenShot m_nativeShareScreenShot;
    [SerializeField] private OrderBoardManager m_orderBoardManager;
    [SerializeField] private PopupConfiguration m_popupConfiguration;
    [SerializeField] private RatingsPopupManager m_ratingsPopupManager;
    [SerializeField] private RunTimer m_runTimer;
    [SerializeField] private SettingsManager m_settingsManager;
    [SerializeField] private ShopManager m_shopManager;
    [SerializeField] private SocialEngagementManager m_socialEngagementManager;
    [SerializeField] private SpriteRepositoryController m_spriteRepositoryController;
    [SerializeField] private StackManager m_stackManager;
    [SerializeField] private TimerManager m_timerManager;
    [SerializeField] private TransactionManager m_transactionManager;
    [SerializeField] private TutorialManager m_tutorialManager;
    [SerializeField] private UpgradeManager m_upgradeManager;
    [SerializeField] private UpgradeUIItemBuilder m_upgradeUIItemBuilder;
    [SerializeField] private VehicleManager m_vehicleManager;
    [SerializeField] private VipRewardUIItemBuilder m_vipRewardUIItemBuilder;

    /// <summary>
    /// Data assets rather than scene components; most are registered in the container alongside the
    /// managers.
    /// </summary>
    [SerializeField] private CharacterData m_characterData;
    [SerializeField] private CosmeticsUILibrary m_cosmeticsUILibrary;
    [SerializeField] private LevelupRewardData m_levelupRewardData;
    [SerializeField] private LocalisationData m_localisationData;
    [SerializeField] private LootTableDataAsset m_lootTableDataAsset;
    [SerializeField] private ShopData m_shopData;
    [SerializeField] private WorkOrderRepository m_workOrderRepository;
    /// <summary>
    /// Trails, toppers, wheels, skins and consumable data are never added to the container. They
    /// reach the rest of the game only through the LootUIItemBuilder built from them in Start.
    /// </summary>
    [SerializeField] private TrailsData m_trailsData;
    [SerializeField] private ToppersData m_toppersData;
    [SerializeField] private WheelsData m_wheelsData;
    [SerializeField] private SkinsData m_skinsData;
    [SerializeField] private ConsumableData m_consumableData;

    /// <summary>
    /// Start, not Awake: every service of the loaded scenes has registered itself with the
    /// ServiceLocator in its Awake by now, and the commands are built before the Start of anything
    /// created after this object (MenuCoordinator's first state change).
    /// </summary>
    private void Start()
    {
        // Published first, so the static property holds the transaction manager before any command
        // is built.
        CurrentTransactionManager = m_transactionManager;

        // Built in code rather than assigned in the Inspector. The five data assets are passed in
        // this order, followed by the sprite repository controller that supplies the sprites.
        LootUIItemBuilder temp_lootUIItemBuilder = new LootUIItemBuilder(m_trailsData, m_toppersData, m_wheelsData, m_skinsData, m_consumableData, m_spriteRepositoryController);
        // The shop manager gets the builder through this property, not from the container. It is
        // the same instance registered further down.
        m_shopManager.LootUIItemBuilder = temp_lootUIItemBuilder;

        // Each Add call stores an object under its explicit type argument, so that type, not the
        // field's runtime type, is the one the entry is registered as.
        DependencyContainer temp_container = new DependencyContainer();
        // These six entries come from the ServiceLocator instead of Inspector fields. They depend
        // on the services having registered themselves before this Start runs.
        temp_container.Add<MessageService>(ServiceLocator.GetService<MessageService>());
        temp_container.Add<GameConfigService>(ServiceLocator.GetService<GameConfigService>());
        temp_container.Add<GamePlayerService>(ServiceLocator.GetService<GamePlayerService>());
        temp_container.Add<GameBalanceService>(ServiceLocator.GetService<GameBalanceService>());
        temp_container.Add<AudioService>(ServiceLocator.GetService<AudioService>());
        temp_container.Add<AssetVendor>(ServiceLocator.GetService<AssetVendor>());
        // From here the scene components from the serialized fields are added, in the same order
        // as the fields are declared.
        temp_container.Add<GameStateMachine>(m_gameStateMachine);
        temp_container.Add<BoosterLauncher>(m_boosterLauncher);
        temp_container.Add<BoosterMachineManager>(m_boosterMachineManager);
        temp_container.Add<BoosterManager>(m_boosterManager);
        temp_container.Add<BoosterTokenManager>(m_boosterTokenManager);
        temp_container.Add<CameraManager>(m_cameraManager);
        temp_container.Add<CosmeticsManager>(m_cosmeticsManager);
        temp_container.Add<CountdownTimer>(m_countdownTimer);
        temp_container.Add<DataConflictScreenLoader>(m_dataConflictScreenLoader);
        temp_container.Add<DeliverySuccessUIItemBuilder>(m_deliverySuccessUIItemBuilder);
        temp_container.Add<EngineRpmSound>(m_engineRpmSound);
        temp_container.Add<FacebookLogin>(m_facebookLogin);
        temp_container.Add<GameOverManager>(m_gameOverManager);
        temp_container.Add<GamePlayManager>(m_gamePlayManager);
        temp_container.Add<LeaderboardScoresLoader>(m_leaderboardScoresLoader);
        temp_container.Add<LootBoxManager>(m_lootBoxManager);
        temp_container.Add<LostPackageManager>(m_lostPackageManager);
        temp_container.Add<NativeShareScreenShot>(m_nativeShareScreenShot);
        temp_container.Add<OrderBoardManager>(m_orderBoardManager);
        temp_container.Add<PopupConfiguration>(m_popupConfiguration);
        temp_container.Add<RatingsPopupManager>(m_ratingsPopupManager);
        temp_container.Add<RunTimer>(m_runTimer);
        temp_container.Add<SettingsManager>(m_settingsManager);
        temp_container.Add<ShopManager>(m_shopManager);
        temp_container.Add<SocialEngagementManager>(m_socialEngagementManager);
        temp_container.Add<SpriteRepositoryController>(m_spriteRepositoryController);
        temp_container.Add<StackManager>(m_stackManager);
        temp_container.Add<TimerManager>(m_timerManager);
        temp_container.Add<TransactionManager>(m_transactionManager);
        temp_container.Add<TutorialManager>(m_tutorialManager);
        temp_container.Add<UpgradeManager>(m_upgradeManager);
        temp_container.Add<UpgradeUIItemBuilder>(m_upgradeUIItemBuilder);
        temp_container.Add<VehicleManager>(m_vehicleManager);
        temp_container.Add<VipRewardUIItemBuilder>(m_vipRewardUIItemBuilder);
        // Data assets from the second group of fields. They are registered the same way as the
        // scene components.
        temp_container.Add<CharacterData>(m_characterData);
        temp_container.Add<CosmeticsUILibrary>(m_cosmeticsUILibrary);
        temp_container.Add<LevelupRewardData>(m_levelupRewardData);
        temp_container.Add<LocalisationData>(m_localisationData);
        temp_container.Add<LootTableDataAsset>(m_lootTableDataAsset);
        temp_container.Add<ShopData>(m_shopData);
        temp_container.Add<WorkOrderRepository>(m_workOrderRepository);
        // The same LootUIItemBuilder instance that was given to the shop manager above.
        temp_container.Add<LootUIItemBuilder>(temp_lootUIItemBuilder);
        // Built fresh on each Start around the same state machine registered earlier.
        temp_container.Add<BackButtonLogic>(new BackButtonLogic(m_gameStateMachine));

        // Called last, once the container holds all the entries added above.
        m_commandBuilder.Build(temp_container);
    }
}
