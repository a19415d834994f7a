/*
 * Registers four scenes by name, each as a delegate that builds it from scratch the way its scene
 * file would: components are added to a SceneBuilder, given field values, parented and hooked to
 * clicks and animation states, and then wired. The consent scene adds the GDPR components and
 * wires its query menu's buttons and localised texts. The start-up scene adds the boot services,
 * popups and intro animation, and names the game scene its startup manager loads. BuildGame first
 * declares the rules that hold for every component of a type, then adds all game components in a
 * fixed order, then sets up the world and the screens by looking up what was added.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AssetBundleManagement.ConfigData;
using DalmeTor.StartUp;
using DalmeTor.Utility;
using IxvoVia.PopupManager;
using GDPR_Manager;
using Normeno.SDK.Argo.Unity;
using PriraRen.NetworkManager;
using PriraRen.Skeleton;
using PriraRen.Skeleton.Analytics.Abstract;
using PriraRen.Skeleton.Analytics.Managers;
using PriraRen.Skeleton.Analytics.Providers;
using PriraRen.Skeleton.Argo;
using PriraRen.Skeleton.Scores.Managers;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

namespace Host
{
    /// <summary>
    /// The game's scenes, built as their scene files would be, and registered by name: the GDPR
    /// consent scene (the first), the startup scene it names, the game scene the startup loads,
    /// and the scene shown when consent is withdrawn.
    /// </summary>
    internal static class Scenes
    {
        /// <summary>
        /// The scene names used both as registration keys and, for the game scene, as the name the
        /// start-up manager is given to load.
        /// </summary>
        public const string c_consent = "GDPR Consent";
        public const string c_startUp = "StartUp";
        public const string c_game = "Game";
        public const string c_withdrawn = "GDPR Consent Withdrawn";

        /// <summary>
        /// Registers the builders of all four scenes; each one runs only when its registered
        /// delegate is invoked, so nothing is built here.
        /// </summary>
        public static void Register()
        {
            Register(c_consent, BuildConsent);
            Register(c_startUp, BuildStartUp);
            Register(c_game, BuildGame);
            Register(c_withdrawn, BuildWithdrawn);
        }

        /// <summary>For the tests: a scene's objects are made and wired, not yet awake.</summary>
        public static event Action<string> Built;

        /// <summary>
        /// Wraps a scene's build method in the delegate handed to Engine.RegisterScene. Each run
        /// makes a new SceneBuilder, so every load of the scene gets its own fresh set of objects
        /// rather than sharing those of an earlier load.
        /// </summary>
        static void Register(string a_name, Action<SceneBuilder> a_build)
        {
            Engine.RegisterScene(a_name, () =>
            {
                var temp_builder = new SceneBuilder();
                a_build(temp_builder);
                // Wire runs only after the build method has added and configured everything, so
                // references set anywhere in the build are all in place when wiring happens.
                temp_builder.Wire();
                // Raised after wiring, matching the event's promise that listeners see the scene's
                // objects made and wired but not yet awake.
                if (Built != null) Built(a_name);
            });
        }

        #region consent
        /// <summary>
        /// The helpers and the web request component are added before the state manager; the state
        /// manager's query menu is then filled in with buttons and localised texts.
        /// </summary>
        static void BuildConsent(SceneBuilder a_scene)
        {
            a_scene.Add(typeof(GDPRVersionHelper));
            a_scene.Add(typeof(GDPRLocalConfigLoader));
            a_scene.Add(typeof(GCWebRequest));
            a_scene.Add(typeof(GDPRVersionUpdateChecker));
            a_scene.Add(typeof(GDPRLocalisationController));
            a_scene.Add(typeof(GDPROpenWebURL));
            var temp_state = a_scene.Add(typeof(GDPRStateManager)).GetComponent<GDPRStateManager>();

            // The query menu is created as a child of the state manager and starts hidden.
            var temp_menu = a_scene.Child(temp_state, "m_queryMenu");
            temp_menu.SetActive(false);
            // The accept button calls the state manager itself, while the privacy-policy button
            // calls the separate GDPROpenWebURL component added above.
            a_scene.Click(a_scene.Child(temp_state, "m_queryMenu/acceptButton"), temp_state, "AcceptButtonPress");
            a_scene.Click(a_scene.Child(temp_state, "m_queryMenu/privacyPolicyButton"), a_scene.Get<GDPROpenWebURL>(), "OpenLink");
            // GDPRTextLocalisation is looked up by name in the game assembly, so the list is made
            // through reflection as a List of that type, which is the element type the
            // controller's field expects.
            var temp_texts = (System.Collections.IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(SceneBuilder.GameAssembly.GetType("GDPR_Manager.GDPRTextLocalisation")));
            // Each term is both a child path under the query menu and the source of a localisation
            // key, built from its first path segment only: "acceptButton/label" gets a Text on
            // that child and the key "GDPR/acceptButton", while "title" gets the key "GDPR/title".
            foreach (var temp_term in new[] { "title", "body", "acceptButton/label", "privacyPolicyButton/label" })
            {
                var temp_text = a_scene.Child(temp_state, "m_queryMenu/" + temp_term).AddComponent<Text>();
                temp_texts.Add(SceneBuilder.New("GDPR_Manager.GDPRTextLocalisation", "m_textToLocalise", temp_text, "m_localisationTerm", "GDPR/" + temp_term.Split('/')[0]));
            }
            // The controller receives every text entry at once, after the loop has built all four.
            a_scene.Set(a_scene.Get<GDPRLocalisationController>(), "m_gdprTextLocalisations", temp_texts);
        }

        static void BuildWithdrawn(SceneBuilder a_scene)
        {
            // The withdrawn scene is just the back-to-quit component with a message text under it.
            var temp_quit = a_scene.Add(typeof(SingleSceneBackButtonQuit)).GetComponent<SingleSceneBackButtonQuit>();
            a_scene.Child(temp_quit, "message").AddComponent<Text>().text = "You have withdrawn your consent. Press back to quit.";
        }
        #endregion

        #region start up
        static void BuildStartUp(SceneBuilder a_scene)
        {
            // Declared before any component is added, so adding IntroAnimation also brings an
            // Animation, which is the one Get<Animation>() finds further down.
            a_scene.Together(typeof(IntroAnimation), typeof(Animation));
            foreach (var temp_type in new[]
            {
                typeof(NetworkManager), typeof(AppConfigManager), typeof(AssetService),
                // The boot steps, then what shows the boot.
                typeof(ConsoleReporterBootManager), typeof(ServerTimeManager), typeof(FacebookManager), typeof(RemoteConfigManager), typeof(AdManager),
                typeof(FirebaseAnalyticsProvider), typeof(FacebookAnalyticsProvider), typeof(UnityAnalyticsProvider), typeof(AnalyticsManager),
                typeof(GameArgoDataHelper), typeof(ArgoFacebookHelper), typeof(ArgoManager), typeof(AssetServiceBootInstance), typeof(ScoreManager),
                typeof(LoadingScreen), typeof(IntroAnimation), typeof(AnalyticsHelper),
                // The popups the boot steps open (a forced update, Facebook's log in and out), without
                // the click sound (the audio service comes with the game scene).
                typeof(PopUpManager), typeof(GenericPopUpHandlerInstance), typeof(ArgoPopUpHandler), typeof(FacebookPopUpHandlerInstance),
            })
            {
                // Added in the listed order: the network, config and asset services first, then
                // the boot steps, then the components that show the boot, then the popups.
                a_scene.Add(temp_type);
            }
            // The startup manager is added after every boot component it may depend on.
            a_scene.Add(typeof(GCStartUpManager));
            // PopUpView gets one dressing per PopupDressingType value, so a dressing can be
            // reached by casting its type to an int.
            a_scene.Count(typeof(PopUpView), "m_dressings", Enum.GetValues(typeof(PopupDressingType)).Length);
            // The analytics manager is given every AbstractAnalyticsProvider the scene holds,
            // which here means the three providers in the list above.
            a_scene.Set(a_scene.Get<AnalyticsManager>(), "m_analyticsProviders", a_scene.All<AbstractAnalyticsProvider>());
            // Get<ArgoUnitySDK>() is called although ArgoUnitySDK is not in the added list, so it
            // must come with one of the Argo components that are added.
            var temp_argo = a_scene.Get<ArgoUnitySDK>();
            temp_argo.m_projectName_Dev = "delivery-dev";
            temp_argo.m_projectName_Live = "delivery";
            // The boot instance loads four asset bundle groups by name; "dynamic", "large" and
            // "tutorial" are also loaded by the game scene for its sprite repositories and
            // tutorial.
            a_scene.Get<AssetServiceBootInstance>().InitialGroupsToLoad = new[] { "dynamic", "large", "tutorial", "jungle" }
                .Select(n => (AssetBundleGroup)DataAssets.Load(typeof(AssetBundleGroup), n)).ToList();
            // The placeholder intro clip is given a length of 2 seconds, since its length is what
            // timing is read from.
            var temp_clip = (AnimationClip)DataAssets.Placeholder(typeof(AnimationClip), "intro");
            temp_clip.length = 2f;
            a_scene.Get<Animation>().clip = temp_clip;

            // The game scene is described by name and told to hold the loading screen until it is
            // awake; Set returns the builder, so the two settings can be chained.
            var temp_gameScene = new GcSceneContainer();
            a_scene.Set(temp_gameScene, "m_sceneName", c_game).Set(temp_gameScene, "m_holdLoadingScreenUntilAwake", true);
            // The start-up manager gets a one-item list holding just the game scene.
            a_scene.Set(a_scene.Get<GCStartUpManager>(), "m_gameScenes", new List<GcSceneContainer> { temp_gameScene });
        }
        #endregion

        #region game
        /// <summary>
        /// Type-wide rules are declared before any component is added so that they apply to each
        /// one as it is added, and the world and screens are set up last because they use Get and
        /// View on components that must already exist.
        /// </summary>
        static void BuildGame(SceneBuilder a_scene)
        {
            DescribeTypes(a_scene);
            foreach (var temp_type in new[]
            {
                // Services first: the others look them up in their Awake.
                typeof(MessageService), typeof(GameConfigService), typeof(GamePlayerService), typeof(GameBalanceService), typeof(AudioManager), typeof(AudioService),
                // The composition root, then what its Start hands to the commands.
                typeof(AppMain), typeof(CommandBuilder), typeof(GameStateMachine), typeof(TransactionManager), typeof(TimerManager), typeof(RunTimer), typeof(CountdownTimer),
                typeof(DynamicSpriteRepository), typeof(LargeSpriteRepository), typeof(SpriteRepositoryController), typeof(CosmeticsManager), typeof(UpgradeManager),
                typeof(BoosterManager), typeof(BoosterTokenManager), typeof(BoosterMachineManager), typeof(LootBoxManager), typeof(ShopManager), typeof(SettingsManager),
                typeof(SocialEngagementManager), typeof(RatingsPopupManager), typeof(PopupConfiguration), typeof(DataConflictScreenLoader), typeof(FacebookLogin),
                typeof(LeaderboardScoresLoader), typeof(NativeShareScreenShot), typeof(OrderBoardManager), typeof(TutorialManager), typeof(GameOverManager),
                typeof(DeliverySuccessUIItemBuilder), typeof(UpgradeUIItemBuilder), typeof(VipRewardUIItemBuilder), typeof(SocialManager), typeof(UiNotificationHelper),
                typeof(OneSignalInitialiser), typeof(GameGDPRRemoteConfigHelper),
                // The world: the vehicle and its stack, boosters, camera, road and backgrounds.
                typeof(VehicleManager), typeof(EngineRpmSound), typeof(StackManager), typeof(StackFreeze), typeof(BalloonStack), typeof(JumpGlide), typeof(MonsterMini),
                typeof(TurboBoost), typeof(BoosterLauncher), typeof(CameraManager), typeof(LostPackageManager), typeof(GamePlayManager), typeof(DistanceCounter),
                typeof(MapGenerator), typeof(ScrollingBackgroundGenerator), typeof(ElveDorChatter),
                // The screens.
                typeof(Bean_PopupAudioHandler), typeof(PopUpManager), typeof(GenericPopUpHandlerInstance), typeof(BoosterTokenPopupHandlerInstance), typeof(GooglePlayPopUpHandlerInstance), typeof(LoveBeanPopupHandlerInstance), typeof(PrivacyAndGDPRWithdrawalPopupHandlerInstance),
                typeof(SocialEngagementPopupHandlerInstance), typeof(UnreadyLostBoxesPopupHandlerInstance), typeof(VIPPassPurchasePopupHandlerInstance),
                typeof(LoadingMediator), typeof(TopContainerMediator), typeof(OrderBoardMediator), typeof(BoosterTokenMediator), typeof(LostPackageMediator),
                typeof(SocialEngagementMediator), typeof(BoosterMachineMediator), typeof(HUDMediator), typeof(PauseMediator), typeof(GameOverMediator),
                typeof(DeliverySuccessMediator), typeof(LootBoxMediator), typeof(UpgradesCosmeticsMediator), typeof(VehicleSkinMediator), typeof(ShopMediator),
                typeof(SettingsMediator), typeof(LeaderboardMediator), typeof(VIPMediator), typeof(TutorialAnimationMediator), typeof(TutorialTipsMediator),
                typeof(NotEnoughGemsPanelButtonDisplay), typeof(NotEnoughGemsPanel), typeof(SkipTimePanel), typeof(SlotsFullPanel), typeof(UnlockSlotPanel),
                // Last, the coordinators: MenuCoordinator's Start sets the first state once every
                // screen has hidden itself, and it hears a state before the gameplay coordinator
                // puts the vehicle away; the tutorial coordinator hides the last state's tip first.
                typeof(TutorialCoordinator), typeof(MenuCoordinator), typeof(GameplayCoordinator), typeof(AudioCoordinator),
            })
            {
                // Every type is added in the order listed, so the ordering rules in the list's own
                // comments decide the order in which components awake and start.
                a_scene.Add(temp_type);
            }
            // The world comes before the screens; both only set fields, parent objects and wire
            // clicks on components that are already in the scene.
            BuildWorld(a_scene);
            BuildScreens(a_scene);
        }

        /// <summary>What the scene file says of every component of a type.</summary>
        static void DescribeTypes(SceneBuilder a_scene)
        {
            // Each Together call names the components that go on the same object as its first
            // type; the calls are chained because each one returns the builder.
            a_scene.Together(typeof(VehicleManager), typeof(VehicleCosmeticsApplicator), typeof(Rigidbody2D), typeof(BoxCollider2D))
                // The bridges are built under the map: they go with it (hidden in the menus, destroyed when it is rebuilt).
                .Together(typeof(MapGenerator), typeof(BridgeGenerator))
                .Together(typeof(CosmeticsManager), typeof(SpriteAssetPacker), typeof(SkinGenerator))
                .Together(typeof(LevelUpPanel), typeof(Animator)).Together(typeof(DeliverySuccessPanel), typeof(Animator)).Together(typeof(LoadingPanel), typeof(Animator)).Together(typeof(LootBoxPanel), typeof(Animator))
                .Together(typeof(LootBoxItemDisplay), typeof(Animator)).Together(typeof(IntroAnimationPanel), typeof(Animator)).Together(typeof(OutroAnimationPanel), typeof(Animator))
                .Together(typeof(ImageTintToggler), typeof(Image)).Together(typeof(ShopItemValueDisplay), typeof(Image))
                .Together(typeof(CosmeticItemDisplay), typeof(UINotificationIconController), typeof(StoreCosmeticItemUINotificationHandler));
            // Each Count call fixes how many items a component's list or array field holds. For
            // example, HUDPanel gets 3 booster HUD buttons, LootBoxPanel 4 item displays and
            // PopUpView one dressing per PopupDressingType value.
            a_scene.Count(typeof(AudioPlayer), "m_soundBanks", 4).Count(typeof(LostPackage), "m_sprites", 3).Count(typeof(PopUpView), "m_dressings", Enum.GetValues(typeof(PopupDressingType)).Length)
                .Count(typeof(OrderBoardPanel), "m_orderBoardSlotDisplayList", GameConstants.ORDER_BOARD_SLOTS).Count(typeof(HUDPanel), "m_boosterHUDButtons", 3)
                .Count(typeof(LootBoxPanel), "m_lootBoxItemDisplays", 4).Count(typeof(BoosterHUDButton), "m_icons", 5)
                .Count(typeof(GameOverPowerupContainerPanel), "m_powerupImages", 3)
                .Count(typeof(StackDisplay), "m_packageContainers", 6, typeof(Image)).Count(typeof(WorkOrderRightPanelDisplay), "m_packageContainers", 6, typeof(Image))
                .Count(typeof(DeliverySuccessPanel), "m_packagesValueAmount", 6).Count(typeof(StackAnimationHelper), "m_packageAnimators", 6)
                .Count(typeof(StackAnimationHelper), "m_packagesTips", 6).Count(typeof(UpgradeItemDisplay), "m_iconBackgrounds", 4).Count(typeof(UpgradeItemDisplay), "m_iconFills", 4)
                .Count(typeof(CosmeticsPanel), "m_cosmeticGroups", 1).Count(typeof(CosmeticGroup), "m_cosmeticItemDisplays", 8)
                .Count(typeof(UINotificationIconController), "m_uiNotificationHandlers", 1);
            // Both stack displays get six sprites in each of the three sprite-list fields, which
            // makes six Count calls in all.
            foreach (var temp_sprites in new[] { "m_cubeSprites", "m_rectSprites", "m_horzSprites" })
            {
                a_scene.Count(typeof(WorkOrderRightPanelDisplay), temp_sprites, 6).Count(typeof(StackDisplay), temp_sprites, 6);
            }
            // Attaches AnimationCompleteStateBehaviour to the TurboOut state of TurboBoost's
            // animator and to the ParachuteClose state of JumpGlide's parachute animator.
            a_scene.StateBehaviour(typeof(TurboBoost), "m_animator", "TurboOut", typeof(AnimationCompleteStateBehaviour))
                .StateBehaviour(typeof(JumpGlide), "m_parachuteAnimator", "ParachuteClose", typeof(AnimationCompleteStateBehaviour));
            // A ClipEvent gives the component type, the field holding its animator, the state, and
            // the handler called on leaving that state. "." names the component's own object, as
            // with LoadingPanel, whose Animator comes with it by the Together rule above.
            a_scene.ClipEvent(typeof(IntroAnimationPanel), "m_introAnimator", "Start Intro Animation", "MechAnimEvent_OnIntroAnimationFinished")
                .ClipEvent(typeof(OutroAnimationPanel), "m_outroAnimator", "Start Outro Animation", "MechAnimEvent_OnOutroAnimationFinished")
                .ClipEvent(typeof(LoadingPanel), ".", "entry:Close", "OnCloseFinished").ClipEvent(typeof(LoadingPanel), ".", "LoadingComplete", "OnOpenFinished")
                .ClipShows(typeof(OrderBoardSlotDisplay), "m_slotAnimator", "Active", "m_activeDisplay", "-m_timerDisplay", "-m_unavailiableDisplay")
                .ClipShows(typeof(OrderBoardSlotDisplay), "m_slotAnimator", "Timer Selected", "-m_activeDisplay", "m_timerDisplay", "-m_unavailiableDisplay")
                .ClipShows(typeof(OrderBoardSlotDisplay), "m_slotAnimator", "Empty", "-m_activeDisplay", "-m_timerDisplay", "m_unavailiableDisplay",
                    "-m_unavailiableDisplay/lockedDisplay", "-m_unavailiableDisplay/unlockableDisplay")
                .ClipShows(typeof(OrderBoardSlotDisplay), "m_slotAnimator", "Level Idle", "-m_activeDisplay", "-m_timerDisplay", "m_unavailiableDisplay",
                    "m_unavailiableDisplay/lockedDisplay", "-m_unavailiableDisplay/unlockableDisplay")
                .ClipShows(typeof(OrderBoardSlotDisplay), "m_slotAnimator", "Gem Idle", "-m_activeDisplay", "-m_timerDisplay", "m_unavailiableDisplay",
                    "-m_unavailiableDisplay/lockedDisplay", "m_unavailiableDisplay/unlockableDisplay")
                .ClipEvent(typeof(OrderBoardSlotDisplay), "m_slotAnimator", "Delivery Complete", "MechAnim_WorkOrderComplete")
                .ClipShows(typeof(OrderBoardRightPanelDisplay), "m_rightPanelAnimator", "Work Order Selected", "m_rightPanelWorkOrderDisplay", "-m_rightPanelTimerDisplay")
                .ClipEvent(typeof(OrderBoardRightPanelDisplay), "m_rightPanelAnimator", "Work Order Selected", "MechAnimEvent_UpdateRightPanelWorkOrder")
                .ClipShows(typeof(OrderBoardRightPanelDisplay), "m_rightPanelAnimator", "Timer Selected", "-m_rightPanelWorkOrderDisplay", "m_rightPanelTimerDisplay")
                .ClipShows(typeof(LootBoxPanel), ".", "entry:Open", "m_nextButton", "-m_doneButton");
            // The delivery success screen: its intro, the coins and tip shown, then the stack's loop
            // spawning a package each time, then the outcome and the Delivery Complete banner.
            a_scene.ClipEvent(typeof(DeliverySuccessPanel), ".", "entry:Intro", "MechAnimEvent_OnIntroAnimationFinished")
                .ClipEvent(typeof(DeliveryCompleteAnimationHelper), "m_deliveryCompleteAnimator", "Show Delivery Complete", "MechAnimEvent_OnDeliveryCompleteFinished")
                .ClipEvent(typeof(CoinInformationAnimationHelper), "m_coinInformationAnimator", "Show Coin And Tip Amount", "MechAnimEvent_OnCoinAmountShowFinished")
                .ClipEvent(typeof(StackAnimationHelper), "m_stackAnimator", "Display Package", "MechAnimEvent_OnSpawnPackage")
                .ClipLoops(typeof(StackAnimationHelper), "m_stackAnimator", "Display Package", "Continue Showing Packages");
            // All four coin outcomes end with the same handler, so the panel hears one finish
            // whichever outcome played.
            foreach (var temp_outcome in new[] { "Show Extra Coins", "Show Lost Box", "Show Extra Coins And Lost Box", "Show Nothing" })
            {
                a_scene.ClipEvent(typeof(CoinInformationAnimationHelper), "m_coinInformationAnimator", temp_outcome, "MechAnimEvent_OnShowExtraCoinsAndLostboxFinished");
            }
            // The booster machine: a purchase button's press clip ends with the unlock; a booster's
            // delivery clip starts the delivery and ends back in idle.
            foreach (var temp_press in new[] { "token_btn_press", "advert_btn_press", "gem_btn_press" })
            {
                // Each of the three purchase buttons' press states ends with the same
                // unlock-finished handler.
                a_scene.ClipEvent(typeof(BoosterMachinePanel), "m_boosterMachineAnimator", temp_press, "MechAnimEvent_OnBoosterUnlockFinished");
            }
            // The loop runs i from 1 to 3 over state names but passes a zero-based index. For i =
            // 1, leaving "booster1_unlock" calls MechAnimEvent_OnBoosterDeliveryStarted(0), an int
            // argument that SceneClipEvent parses out of the parentheses, and also
            // MechAnimEvent_OnBoosterIdleStarted.
            for (int i = 1; i <= 3; i++)
            {
                a_scene.ClipEvent(typeof(BoosterMachinePanel), "m_boosterMachineAnimator", "booster" + i + "_unlock", "MechAnimEvent_OnBoosterDeliveryStarted(" + (i - 1) + ")")
                    .ClipEvent(typeof(BoosterMachinePanel), "m_boosterMachineAnimator", "booster" + i + "_unlock", "MechAnimEvent_OnBoosterIdleStarted");
            }
            for (int i = 0; i < 3; i++)
            {
                // The three counted booster buttons, named boosterHUDButtons0 to 2, are placed
                // inside the booster button container.
                a_scene.Inside(typeof(HUDPanel), "boosterHUDButtons" + i, "m_boosterButtonContainer");
            }
            // Each Inside call places the named child inside another named child of the same
            // component, such as a shop tab's item container inside that tab.
            a_scene.Inside(typeof(UnavailiableSlotDisplay), "m_lockedLevelText", "m_lockedDisplay").Inside(typeof(UnavailiableSlotDisplay), "m_gemCostText", "m_unlockableDisplay")
                .Inside(typeof(ShopPanel), "m_offerItemContainer", "m_offersTab").Inside(typeof(ShopPanel), "m_gemsItemContainer", "m_gemsTab")
                .Inside(typeof(SettingsPanel), "m_androidButtonText", "m_androidLogInOutButton").Inside(typeof(SettingsPanel), "m_languageContent", "m_languageContainerStateObject").Inside(typeof(ShopPanel), "m_coinsItemContainer", "m_coinsTab").Inside(typeof(ShopPanel), "m_lootItemContainer", "m_lootBoxTab");
            // A Clicks entry is "path:Handler", or "path:down:Handler" and "path:up:Handler" for
            // pointer down and up, which SceneCall handles through its trigger; "." is the
            // component's own object. The gas and brake buttons use down to press and up to
            // release.
            a_scene.Clicks(typeof(TopContainer), "m_settingsButton:OnSettingsButton", "m_backButton:OnBackPressed", "m_tabButtons/leaderboardButton:OnLeaderboardPressed",
                    "m_tabButtons/vehicleButton:OnVehiclePressed", "m_tabButtons/customiseButton:OnCustomisePressed", "m_tabButtons/vipButton:OnVipPressed",
                    "m_tabButtons/shopButton:OnShopOffersPressed", "m_wallets/gemsButton:OnGemsPressed", "m_wallets/coinsButton:OnCoinsPressed")
                .Clicks(typeof(OrderBoardPanel), "BoosterTokenPressed", "UnreadyLostBoxPressed")
                .Clicks(typeof(WorkOrderSlotDisplay), ".:OnPressed").Clicks(typeof(TimerSlotDisplay), ".:OnPressed").Clicks(typeof(UnavailiableSlotDisplay), ".:OnPressed")
                .Clicks(typeof(WorkOrderRightPanelDisplay), "OnPlayPressed").Clicks(typeof(TimerRightPanelDisplay), "OnSkipTimerGemsPressed", "OnSkipTimerAdvertPressed")
                .Clicks(typeof(LostPackageDisplay), "m_readyState/claimButton:OnClicked")
                .Clicks(typeof(SocialEngagementDisplay), "m_fbConnectButton:OnFacebookConnectPressed", "m_fbLikeButton:OnFacebookLikePressed", "m_newsletterButton:OnNewsletterPressed")
                .Clicks(typeof(HUDPanel), "gasButton:down:Gas", "gasButton:up:ReleaseGas", "brakeButton:down:Brake", "brakeButton:up:ReleaseBrake", "m_pauseButton:OnPause",
                    "boosterHUDButtons0:OnBooster1", "boosterHUDButtons1:OnBooster2", "boosterHUDButtons2:OnBooster3")
                .Clicks(typeof(PausePanel), "OnResume", "m_homeButton:OnHome", "m_retryButton:OnRetry").Clicks(typeof(CustomToggle), ".:OnTogglePressed")
                .Clicks(typeof(GameOverRetryPanel), "OnYesPress", "OnNoPress").Clicks(typeof(GameOverSavePowerupsPanel), "OnAdPress", "OnGemPress", "OnNoPress")
                .Clicks(typeof(DeliverySuccessPanel), "m_homeButton:OnHomePressed", "m_upgradesButton:OnUpgradePressed", "m_freeBoxButton:OnFreeBoxPressed",
                    "m_specialPackageDeliveryButton:OnLootPressed", "OnSkipButtonPressed")
                .Clicks(typeof(LevelUpPanel), "GoHome")
                .Clicks(typeof(LootBoxPanel), "m_screenSizedButton:OpenBox", "m_nextButton:OpenLoot", "m_doneButton:Continue")
                .Clicks(typeof(BoosterMachinePanel), "m_tokenButton:OnTokenPressed", "m_adButton:OnAdvertPressed", "m_gemButton:OnGemPressed", "m_goButton:OnGoPressed")
                .Clicks(typeof(UpgradesCosmeticsPanel), "m_toolboxButtonImage:OnMechanicToolboxPressed", "m_paintboxButtonImage:OnDecoratorsToolboxPressed", "OnNativeSharePressed")
                .Clicks(typeof(UpgradesPanel), "m_upgradeButton:OnUpgradePressed")
                .Clicks(typeof(CosmeticTabs), "m_skinsTabButton:OnSkinsPressed", "m_wheelsTabButton:OnWheelsPressed", "m_toppersTabButton:OnToppersPressed", "m_trailsTabButton:OnTrailsPressed")
                .Clicks(typeof(CosmeticItemDisplay), "m_selectButton:OnCosmeticPressed")
                .Clicks(typeof(BonusCosmeticItemDisplay), "m_selectButton:OnCosmeticPressed", "m_tapToUnlock:TapToUnlockPressed")
                .Clicks(typeof(ShopPanel), "m_offersTabButton:OnOpenOffers", "m_gemsTabButton:OnOpenGems", "m_coinsTabButton:OnOpenCoins", "m_lootBoxTabButton:OnOpenLootBoxes")
                .Clicks(typeof(ShopItemDisplay), "OnBuyButton").Clicks(typeof(OfferItemDisplay), "OnBuyButton").Clicks(typeof(LootBoxShopItemDisplay), "m_buyButton:OnBuyButton")
                .Clicks(typeof(SettingsPanel), "m_settingsContainerStateObject/faqButton:OnFAQ", "m_settingsContainerStateObject/emailSupportButton:OnEmailSupport",
                    "m_settingsContainerStateObject/privacyPolicyButton:OnPrivacyPolicy", "m_restorePurchaseButton:OnRestorePurchases",
                    "m_settingsContainerStateObject/moreGamesButton:OnMoreGames", "m_settingsContainerStateObject/languageButton:OnLanguage",
                    "m_languageContainerStateObject/languageCloseButton:OnLanguageClose", "m_facebookButton:OnFacebookLogin", "m_androidLogInOutButton:OnAndroidLogin",
                    "m_settingsContainerStateObject/emailSubscribeButton:OnEmailSubscribe", "m_settingsContainerStateObject/facebookLikeBeanButton:OnFacebookLikeBean",
                    "m_settingsContainerStateObject/facebookLikeDalmeTorButton:OnFacebookLikeDalmeTor",
                    "m_settingsContainerStateObject/twitterFollowDalmeTorButton:OnTwitterFollowDalmeTor", "m_settingsContainerStateObject/newsletterSignupButton:OnNewsletterSignup")
                .Clicks(typeof(LanguageDisplay), ".:OnClick").Clicks(typeof(NotEnoughGemsPanel), "OnCloseButtonPressed")
                .Clicks(typeof(LeaderboardPanel), "m_friendsTabButton:PressFriendsTab", "m_globalTabButton:PressGlobalTab", "m_weeklyTabButton:PressWeeklyTab",
                    "m_facebookButton:OnFacebookLogin")
                .Clicks(typeof(VipPanelDisplay), "m_vipButton:OnVipPressed", "m_homeButton:OnHomePressed").Clicks(typeof(VipRewardDisplay), "m_claimButton:OnClaimPressed");
        }
        /// <summary>The vehicle, its camera and the prefabs the run is built from.</summary>
        static void BuildWorld(SceneBuilder a_scene)
        {
            // Pairs each of two asset bundle groups with its sprite repository: "dynamic" goes
            // with the dynamic repository and "large" with the large one.
            a_scene.Set(a_scene.Get<SpriteRepositoryController>(), "m_groupRepositories", new List<SpriteRepositoryController.GroupRepository>
            {
                new SpriteRepositoryController.GroupRepository { AssetBundleGroup = (AssetBundleGroup)DataAssets.Load(typeof(AssetBundleGroup), "dynamic"), Repository = a_scene.Get<DynamicSpriteRepository>() },
                new SpriteRepositoryController.GroupRepository { AssetBundleGroup = (AssetBundleGroup)DataAssets.Load(typeof(AssetBundleGroup), "large"), Repository = a_scene.Get<LargeSpriteRepository>() },
            });
            // View returns the component a field refers to; here that is the audio manager's level
            // mixer, which gets a master mixer and five snapshots.
            var temp_mixLevels = a_scene.View(a_scene.Get<AudioManager>(), "m_audioLevelMixer");
            var temp_mixer = new AudioMixer { name = "master" };
            a_scene.Set(temp_mixLevels, "m_masterMixer", temp_mixer);
            foreach (var temp_snapshot in new[] { "m_defaultSnapshot", "m_muteSfxSnapshot", "m_muteMusicSnapshot", "m_muteAllSnapshot", "m_pauseSnapshot" })
            {
                // Every snapshot is named after its field and tied to the same master mixer.
                a_scene.Set(temp_mixLevels, temp_snapshot, new AudioMixerSnapshot { name = temp_snapshot, audioMixer = temp_mixer });
            }
            foreach (var temp_music in new[] { "m_gameplayMusicNormal", "m_gameplayMusicDark", "m_gameplayMusicFast", "m_menuTracks" })
            {
                // All four music fields share the one bank loaded under the name "music".
                a_scene.Set(a_scene.Get<AudioCoordinator>(), temp_music, DataAssets.Load(typeof(SoundBank), "music"));
            }
            // The sound effects' clips last half a second (the blank placeholders hold no samples).
            ((SoundBank)DataAssets.Load(typeof(SoundBank), null)).m_clips.ForEach(c => c.length = 0.5f);
            // The tutorial coordinator gets the same "tutorial" group that the start-up scene's
            // boot instance loads.
            a_scene.Set(a_scene.Get<TutorialCoordinator>(), "m_tutorialAssetBundleGroup", DataAssets.Load(typeof(AssetBundleGroup), "tutorial"));
            var temp_vehicle = a_scene.Get<VehicleManager>();
            // The vehicle is tagged "Player", so anything finding objects by that tag reaches it.
            temp_vehicle.tag = "Player";
            // The Rigidbody2D comes with VehicleManager by the Together rule, so this points the
            // field at that same body rather than a new one.
            a_scene.Set(temp_vehicle, "m_rigidbody2D", temp_vehicle.GetComponent<Rigidbody2D>());
            // The roof rack child gets a RoofRack and its own BoxCollider2D, separate from the box
            // collider that comes with the vehicle.
            var temp_roofRack = a_scene.Child(temp_vehicle, "m_roofRackTransform");
            temp_roofRack.AddComponent<RoofRack>();
            a_scene.Set(temp_vehicle, "m_roofRackCollider", temp_roofRack.AddComponent<BoxCollider2D>());
            // Each wheel gets a sprite child, and its collider gets a physics material named
            // "wheel".
            foreach (var temp_wheel in new[] { "m_frontWheelCollider", "m_backWheelCollider" })
            {
                a_scene.Child(temp_vehicle, temp_wheel + "/sprite").AddComponent<SpriteRenderer>();
                ((Collider2D)a_scene.View(temp_vehicle, temp_wheel)).sharedMaterial = new PhysicsMaterial2D { name = "wheel" };
            }
            // The scene's tuning the drive relies on: how fast the motors reach speed, how far the hydraulics travel.
            a_scene.Set(temp_vehicle, "m_accelerationSeconds", 5f);
            // Both hydraulic slider joints travel at most 1 unit.
            foreach (var temp_hydraulic in new[] { "m_backWheelHydraulic", "m_frontWheelHydraulic" })
            {
                ((SliderJoint2D)a_scene.View(temp_vehicle, temp_hydraulic)).limits = new JointTranslationLimits2D { max = 1f };
            }
            var temp_camera = a_scene.Get<CameraManager>();
            // The main camera child is tagged MainCamera, the tag Unity's Camera.main looks up.
            a_scene.Child(temp_camera, "m_mainOrthographicCamera").tag = "MainCamera";
            a_scene.Set(temp_camera, "m_vehicleTransform", temp_vehicle.transform);

            // "EngineRpmSound+GearInfo" is reflection's name for the GearInfo type nested in
            // EngineRpmSound, so an array of that exact type can be created and filled.
            var temp_gearType = SceneBuilder.GameAssembly.GetType("EngineRpmSound+GearInfo");
            var temp_gears = Array.CreateInstance(temp_gearType, 3);
            for (int i = 0; i < 3; i++)
            {
                // Each gear spans 20 speed units and overlaps the next by 10: gear 0 covers -10 to
                // 10, gear 1 covers 0 to 20 and gear 2 covers 10 to 30.
                temp_gears.SetValue(SceneBuilder.New(temp_gearType.FullName, "SoundIndex", i, "MinSpeedThreshold", i * 10 - 10, "MaxSpeedThreshold", i * 10 + 10), i);
            }
            a_scene.Set(a_scene.Get<EngineRpmSound>(), "m_gearInfo", temp_gears);
            // The countdown before a run lasts 3 seconds.
            a_scene.Get<CountdownTimer>().DurationSeconds = 3f;

            // The background and midground repeating textures each get a material named after
            // their field on their renderer child.
            var temp_backgrounds = a_scene.Get<ScrollingBackgroundGenerator>();
            foreach (var temp_field in new[] { "m_backgroundRepeatTexture", "m_midgroundRepeatTexture" })
            {
                var temp_texture = a_scene.Child(temp_backgrounds, temp_field).GetComponent<ScrollingTexture>();
                a_scene.Child(temp_texture, "m_renderer").GetComponent<Renderer>().sharedMaterial = new Material { name = temp_field };
            }

            // One package prefab is made per PackageType name, in the enum's order, so the list
            // index matches the enum's declaration order.
            var temp_packages = new List<Package>();
            foreach (var temp_name in Enum.GetNames(typeof(PackageType)))
            {
                temp_packages.Add(a_scene.Prefab(temp_name, typeof(Package), typeof(BoxCollider2D), typeof(FixedJoint2D)).GetComponent<Package>());
            }
            a_scene.Set(a_scene.Get<StackManager>(), "m_packagePrefabs", temp_packages);
            // The lost package's collider field points at the BoxCollider2D made with its prefab,
            // and its sprite sits on a child.
            var temp_lostPackage = a_scene.Prefab("LostPackage", typeof(LostPackage), typeof(BoxCollider2D));
            a_scene.Set(temp_lostPackage.GetComponent<LostPackage>(), "m_collider", temp_lostPackage.GetComponent<BoxCollider2D>());
            a_scene.Child(temp_lostPackage.transform, "sprite").AddComponent<SpriteRenderer>();
            a_scene.Set(a_scene.Get<LostPackageManager>(), "m_lostPackagePrefab", temp_lostPackage);
            // The bridge prefab goes to BridgeGenerator, which comes with MapGenerator by the
            // Together rule.
            a_scene.Set(a_scene.Get<BridgeGenerator>(), "m_bridgePrefab", a_scene.Prefab("Bridge", typeof(Bridge)));
            // The spawn-point prefab is made but assigned to no field here.
            a_scene.Prefab("LostPackageSpawnPoint", typeof(LostPackageSpawnPoint));
            // A balloon prefab is a Rigidbody2D joined by a DistanceJoint2D.
            a_scene.Set(a_scene.Get<BalloonStack>(), "m_balloonPrefab", a_scene.Prefab("Balloon", typeof(Rigidbody2D), typeof(DistanceJoint2D)));
            var temp_map = a_scene.Get<MapGenerator>();
            // The map's start and end prefabs both carry StartEndMaterialUpdater; only the end
            // point has a finish line child with a collider and a FinishLine.
            a_scene.Set(temp_map, "m_startPointPrefab", a_scene.Prefab("StartPoint", typeof(StartEndMaterialUpdater)));
            var temp_endPoint = a_scene.Prefab("EndPoint", typeof(StartEndMaterialUpdater), typeof(CharacterHouseSpriteUpdater));
            var temp_finishLine = a_scene.Child(temp_endPoint.transform, "finishLine");
            temp_finishLine.AddComponent<BoxCollider2D>();
            temp_finishLine.AddComponent<FinishLine>();
            a_scene.Set(temp_map, "m_endPointPrefab", temp_endPoint);
            // Nine trail prefabs are made: trail_default, trail_bonus, then trail_common_1 to
            // trail_common_7 from Range(1, 7). They get no components and are assigned to no field
            // here.
            foreach (var temp_trail in new[] { "trail_default", "trail_bonus" }.Concat(Enumerable.Range(1, 7).Select(i => "trail_common_" + i)))
            {
                a_scene.Prefab(temp_trail);
            }

            // The screens' item cards.
            var temp_shop = (ShopPanel)a_scene.View(a_scene.Get<ShopMediator>(), "m_shopPanel");
            // The shop panel is reached through its mediator's field, and then given its offer and
            // item card prefabs.
            a_scene.Set(temp_shop, "m_offerDisplayPrefab", a_scene.Prefab("OfferItem", typeof(OfferItemDisplay)));
            a_scene.Set(temp_shop, "m_shopItemDisplayPrefab", a_scene.Prefab("ShopItem", typeof(ShopItemDisplay)));
            // Each list-like screen is given its item prefab through the panel its mediator refers
            // to.
            a_scene.Set(a_scene.View(a_scene.Get<LeaderboardMediator>(), "m_leaderboardPanel"), "m_leaderboardItem", a_scene.Prefab("LeaderboardItem", typeof(LeaderboardItem)));
            a_scene.Set(a_scene.View(a_scene.Get<SettingsMediator>(), "m_settingsPanel"), "m_languageDisplayPrefab", a_scene.Prefab("Language", typeof(LanguageDisplay)).GetComponent<LanguageDisplay>());
            a_scene.Set(a_scene.View(a_scene.Get<VIPMediator>(), "m_vipPanelDisplay"), "m_mapSectionPrefab", a_scene.Prefab("MapSection", typeof(VipMapSection)).GetComponent<VipMapSection>());
            // One upgrade item prefab is shared by two upgrade progress displays: the one on the
            // delivery success panel and the one on the upgrades panel.
            var temp_upgradeItem = a_scene.Prefab("UpgradeItem", typeof(UpgradeItemDisplay));
            a_scene.Set(a_scene.View(a_scene.View(a_scene.Get<DeliverySuccessMediator>(), "m_deliverySuccessPanel"), "m_upgradeProgressDisplay"), "m_upgradeItem", temp_upgradeItem);
            a_scene.Set(a_scene.View(a_scene.View(a_scene.Get<UpgradesCosmeticsMediator>(), "m_upgradesPanel"), "m_upgradeProgressDisplay"), "m_upgradeItem", temp_upgradeItem);
        }

        /// <summary>
        /// Where the scene file has the screens' views (inside the panels that show and hide them),
        /// which start hidden, and the views two components share.
        /// </summary>
        static void BuildScreens(SceneBuilder a_scene)
        {
            // The order board panel is a child of its mediator; the right panel and the token,
            // lost-box and social views of three other mediators are moved under it.
            var temp_board = a_scene.Child(a_scene.Get<OrderBoardMediator>(), "m_orderBoardPanel");
            a_scene.Under(a_scene.Get<OrderBoardMediator>(), "m_orderBoardRightPanelDisplay", temp_board).Under(a_scene.Get<BoosterTokenMediator>(), "m_workOrderBoosterToken", temp_board)
                .Under(a_scene.Get<LostPackageMediator>(), "m_lostBoxDisplay", temp_board).Under(a_scene.Get<SocialEngagementMediator>(), "m_socialEngagementDisplay", temp_board);
            // The delete button sits under the work-order display, but its click is wired to that
            // display's OnDestroyWorkOrderPressed handler.
            var temp_rightPanel = (OrderBoardRightPanelDisplay)a_scene.View(a_scene.Get<OrderBoardMediator>(), "m_orderBoardRightPanelDisplay");
            var temp_workOrderDisplay = a_scene.View(temp_rightPanel, "m_rightPanelWorkOrderDisplay");
            a_scene.Under(temp_rightPanel, "m_deleteButton", temp_workOrderDisplay.gameObject)
                .Click(a_scene.Child(temp_rightPanel, "m_deleteButton"), temp_workOrderDisplay, "OnDestroyWorkOrderPressed");

            // The top bar's vehicle and customise buttons (after those before them) carry the badges of
            // a ready upgrade and of new cosmetics.
            var temp_topContainer = a_scene.View(a_scene.Get<TopContainerMediator>(), "m_topContainer");
            // These buttons are only created here, so that the vehicle and customise buttons made
            // afterwards come after them.
            foreach (var temp_before in new[] { "m_settingsButton", "m_backButton", "m_tabButtons/leaderboardButton" })
            {
                a_scene.Child(temp_topContainer, temp_before);
            }
            // Each badge pairs a tab button with its notification groups: the vehicle button gets
            // one group and the customise button four.
            foreach (var temp_badge in new[]
            {
                Tuple.Create("vehicleButton", new[] { UINotificationManager.UINotificationGroup.UPGRADES }),
                Tuple.Create("customiseButton", new[] { UINotificationManager.UINotificationGroup.SKINS, UINotificationManager.UINotificationGroup.TOPPERS,
                    UINotificationManager.UINotificationGroup.TRAILS, UINotificationManager.UINotificationGroup.WHEELS }),
            })
            {
                // The controller goes on the tab button itself, and its icon child shows "!".
                var temp_controller = a_scene.Child(temp_topContainer, "m_tabButtons/" + temp_badge.Item1).AddComponent<UINotificationIconController>();
                a_scene.Child(temp_controller, "m_uiNotificationIcon").AddComponent<Text>().text = "!";
                var temp_handlers = new List<AbstractUINotificationHandler>();
                foreach (var temp_group in temp_badge.Item2)
                {
                    // One GroupUINotificationHandler is added per group, all on the controller's
                    // object, and each is given its own aggregation group.
                    temp_handlers.Add(temp_controller.gameObject.AddComponent<GroupUINotificationHandler>());
                    a_scene.Set(temp_handlers.Last(), "m_aggregationGroup", temp_group);
                }
                // The controller's handler array is set to exactly the handlers made in this loop.
                a_scene.Set(temp_controller, "m_uiNotificationHandlers", temp_handlers.ToArray());
            }

            var temp_upgrades = a_scene.Get<UpgradesCosmeticsMediator>();
            var temp_upgradesPanel = a_scene.View(temp_upgrades, "m_upgradesCosmeticsPanel");
            // The upgrades panel sits in the upgrades page, while both the cosmetics panel and its
            // tabs sit in the cosmetics page.
            a_scene.Under(temp_upgrades, "m_upgradesPanel", a_scene.Child(temp_upgradesPanel, "m_upgradesPage"))
                .Under(temp_upgrades, "m_cosmeticsPanel", a_scene.Child(temp_upgradesPanel, "m_cosmeticsPage"))
                .Under(temp_upgrades, "m_cosmeticTabs", a_scene.Child(temp_upgradesPanel, "m_cosmeticsPage"));

            var temp_delivery = a_scene.Get<DeliverySuccessMediator>();
            var temp_deliveryPanel = a_scene.View(temp_delivery, "m_deliverySuccessPanel");
            // The mediator's home and upgrade buttons are moved under the delivery success panel,
            // and the panel's own button fields then point at those same children.
            a_scene.Under(temp_delivery, "m_homeButton", temp_deliveryPanel.gameObject).Under(temp_delivery, "m_upgradeButton", temp_deliveryPanel.gameObject);
            // One level-up panel, over whichever of the two screens levels the vehicle up.
            a_scene.Set(temp_upgrades, "m_levelUpPanel", a_scene.View(temp_delivery, "m_levelUpPanel"));
            a_scene.Set(temp_deliveryPanel, "m_homeButton", a_scene.Child(temp_delivery, "m_homeButton")).Set(temp_deliveryPanel, "m_upgradesButton", a_scene.Child(temp_delivery, "m_upgradeButton"));
            // The VIP screen shows the vehicle skin display owned by the vehicle skin mediator,
            // not a copy of its own.
            a_scene.Set(a_scene.Get<VIPMediator>(), "m_vehicleSkinDisplay", a_scene.View(a_scene.Get<VehicleSkinMediator>(), "m_vehicleSkinDisplay"));
            // Each loot slot's ad and equip buttons pass the slot's index to the loot panel.
            var temp_lootPanel = a_scene.View(a_scene.Get<LootBoxMediator>(), "m_lootBoxPanel");
            // For each of the four loot slots i, the ad and equip buttons call WatchRewardedAd(i)
            // and Equip(i). SceneCall parses "Equip(2)" into the int 2 and looks up Equip with an
            // int parameter.
            for (int i = 0; i < 4; i++)
            {
                a_scene.Click(a_scene.Child(temp_lootPanel, "lootBoxItemDisplays" + i + "/adButton"), temp_lootPanel, "WatchRewardedAd(" + i + ")")
                    .Click(a_scene.Child(temp_lootPanel, "lootBoxItemDisplays" + i + "/equipButton"), temp_lootPanel, "Equip(" + i + ")");
            }

            // Each popup's own buttons are on its dressing of the popup view.
            var temp_popUpView = a_scene.View(a_scene.Get<PopUpManager>(), "m_view");
            // The dressing type's integer value fills the placeholder, giving "dressings" followed
            // by that number and a "/". Trimming the "/" names the dressing object itself, while
            // keeping it allows a child name to be appended.
            var temp_dressings = "dressings{0}/";
            // The social prompt's options are its buttons, so only the one it asks for shows.
            var temp_social = a_scene.Get<SocialEngagementPopupHandlerInstance>();
            // Renamed to "newsletter", the name the popup loop below derives from
            // NewsletterPressed, so that the click wiring finds this object once it is under the
            // dressing.
            a_scene.Child(temp_social, "m_newsletterSignUp").name = "newsletter";
            foreach (var temp_field in new[] { "m_facebookConnect", "m_facebookLike", "m_newsletterSignUp", "m_fbConnectReward", "m_fbLikeReward", "m_newsletterReward" })
            {
                // Fields ending in "Reward" go under the social reward dressing and the rest under
                // the social engagement dressing.
                a_scene.Under(temp_social, temp_field, a_scene.Child(temp_popUpView, string.Format(temp_dressings, (int)(temp_field.EndsWith("Reward") ? PopupDressingType.SOCIAL_REWARD_POPUP : PopupDressingType.SOCIAL_ENGAGEMENT_POPUP)).TrimEnd('/')));
            }
            foreach (var temp_entry in new[]
            {
                new object[] { a_scene.Get<LoveBeanPopupHandlerInstance>(), PopupDressingType.DO_YOU_LOVE_BEAN, "YesButtonPressed", "NoButtonPressed" },
                new object[] { a_scene.Get<LoveBeanPopupHandlerInstance>(), PopupDressingType.LOVE_BEAN_YES, "RateGameButtonPressed" },
                new object[] { a_scene.Get<LoveBeanPopupHandlerInstance>(), PopupDressingType.LOVE_BEAN_NO, "EmailButtonPressed" },
                new object[] { a_scene.Get<SocialEngagementPopupHandlerInstance>(), PopupDressingType.SOCIAL_ENGAGEMENT_POPUP, "FacebookConnectPressed", "FacebookLikePressed", "NewsletterPressed" },
                new object[] { a_scene.Get<VIPPassPurchasePopupHandlerInstance>(), PopupDressingType.VIP_PASS_PURCHASE_POPUP, "OnBuyVIPPassButtonPressed" },
                new object[] { a_scene.Get<PrivacyAndGDPRWithdrawalPopupHandlerInstance>(), PopupDressingType.PRIVACY_POLICY_POPUP, "OpenPrivacyPolicyPage", "OnGDPRWithdrawalOptionPressed" },
                new object[] { a_scene.Get<PrivacyAndGDPRWithdrawalPopupHandlerInstance>(), PopupDressingType.WITHDRAW_GDPR_CONSENT_POPUP, "OnGDPRWithdrawalConfirmationPressed", "CloseWithdrawalPopup" },
            })
            {
                // Each entry holds the handler's component, its dressing type, then one or more
                // handler names; every name past the first two items becomes a button under that
                // dressing.
                var temp_dressing = string.Format(temp_dressings, (int)(PopupDressingType)temp_entry[1]);
                foreach (string temp_handler in temp_entry.Skip(2))
                {
                    // The button name is the handler with its first letter lowered and "Pressed"
                    // removed, and a doubled "Button" collapsed. "YesButtonPressed" becomes
                    // "yesButton", "FacebookLikePressed" becomes "facebookLike", and
                    // "OpenPrivacyPolicyPage" stays "openPrivacyPolicyPage".
                    var temp_name = char.ToLowerInvariant(temp_handler[0]) + temp_handler.Substring(1).Replace("Pressed", "").Replace("ButtonButton", "Button");
                    a_scene.Click(a_scene.Child(temp_popUpView, temp_dressing + temp_name), (Component)temp_entry[0], temp_handler);
                }
            }
            // The VIP pass price text sits on the VIP pass purchase dressing.
            a_scene.Under(a_scene.Get<VIPPassPurchasePopupHandlerInstance>(), "m_priceText", a_scene.Child(temp_popUpView, string.Format(temp_dressings, (int)PopupDressingType.VIP_PASS_PURCHASE_POPUP).TrimEnd('/')));

            // The save-boosters panel's containers for one and two boosters hold one and two images.
            var temp_savePowerups = a_scene.View(a_scene.Get<GameOverMediator>(), "m_gameOverSavePowerupsPanel");
            // The one-booster container gets a single image, named powerupImages0, and the
            // two-booster container gets powerupImages0 and powerupImages1.
            foreach (var temp_container in new[] { "m_onePowerupContainer", "m_twoPowerupContainer" })
            {
                var temp_panel = a_scene.View(temp_savePowerups, temp_container);
                a_scene.Set(temp_panel, "m_powerupImages", Enumerable.Range(0, temp_container == "m_onePowerupContainer" ? 1 : 2).Select(i => a_scene.Child(temp_panel, "powerupImages" + i).AddComponent<Image>()).ToList());
            }

            // The not-enough-gems popup sits under its gem button's display, which hears the offer.
            var temp_gemOffer = a_scene.Get<NotEnoughGemsPanelButtonDisplay>();
            // The not-enough-gems panel is reparented under the gem offer display, keeping its
            // local transform. Its gems button path therefore starts with the panel's name, and
            // the display's own fields are moved under the panel.
            var temp_notEnoughGems = a_scene.Get<NotEnoughGemsPanel>().gameObject;
            temp_notEnoughGems.transform.SetParent(temp_gemOffer.transform, false);
            foreach (var temp_field in new[] { "m_descriptionText", "m_itemImage", "m_cashValueDisplay", "m_bannerTitleDisplay", "m_bannerValueDisplay" })
            {
                a_scene.Under(temp_gemOffer, temp_field, temp_notEnoughGems);
            }
            a_scene.Click(a_scene.Child(temp_gemOffer, temp_notEnoughGems.name + "/gemsButton"), temp_gemOffer, "OnGemsButtonPressed");

            var temp_machine = a_scene.View(a_scene.Get<BoosterMachineMediator>(), "m_boosterMachinePanel");
            // One list of three booster icon images serves both panel fields, either as Images or
            // as their game objects, so both fields refer to the same three objects.
            var temp_boosterImages = Enumerable.Range(0, 3).Select(i => a_scene.Child(temp_machine, "boosterIcons" + i).AddComponent<Image>()).ToList();
            a_scene.Set(temp_machine, "m_boostersImage", temp_boosterImages).Set(temp_machine, "m_boosterIcons", temp_boosterImages.Select(i => i.gameObject).ToList());
            // Screens nothing opens start hidden.
            foreach (var temp_panel in new MonoBehaviour[] { a_scene.Get<NotEnoughGemsPanel>(), a_scene.Get<SkipTimePanel>(), a_scene.Get<SlotsFullPanel>(), a_scene.Get<UnlockSlotPanel>() })
            {
                // These four panels start inactive, as do the VIP panel display and the shared
                // level-up panel below.
                temp_panel.gameObject.SetActive(false);
            }
            a_scene.Child(a_scene.Get<VIPMediator>(), "m_vipPanelDisplay").SetActive(false);
            a_scene.Child(temp_delivery, "m_levelUpPanel").SetActive(false);
        }
        #endregion
    }
}
