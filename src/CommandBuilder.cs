/*
 * Creates the game's command objects, each bound to the message name it handles and given the
 * shared dependency container. The commands shown fetch their services in their constructors. So
 * the container passed to Build must already hold every service those commands ask for. The array
 * keeps the created commands referenced for the builder's lifetime, and nothing else in this class
 * reads it.
 */
using UnityEngine;

/// <summary>
/// A MonoBehaviour, so it sits on a Unity GameObject. No command exists until some caller runs
/// Build.
/// </summary>
public class CommandBuilder : MonoBehaviour
{
    /// <summary>
    /// Null until Build runs. Each Build call replaces it with a completely new set of command
    /// instances.
    /// </summary>
    private AbstractCommand[] m_commands;

    /// <summary>
    /// Unity instantiates MonoBehaviours itself, so setup is done in Build rather than here.
    /// </summary>
    public CommandBuilder()
    {
    }

    /// <summary>
    /// Commands are constructed in array order. Any service a command fetches in its constructor
    /// must already be in a_container when this is called.
    /// </summary>
    public void Build(DependencyContainer a_container)
    {
        // Message names here must match the strings senders use exactly. UPDATE_TIMERS is
        // registered twice, so one tick drives both the work order timer command and the booster
        // token timer command. Several shown commands send names that are also registered below,
        // which chains commands together. For example, FINISH_ORDER_BOARD_SLOT_TIMER sends
        // ON_WORK_ORDER_TIMER_FINISHED and WORK_ORDER_SELECTED. REWARD_CLAIMED can lead to
        // ON_OPEN_LOOT_BOX_PRESSED, and ON_CHANGE_WORKORDER_SELECT_STATE sends
        // HIDE_OPEN_MENU_PANELS. Also, HIDE_LOOT_BOX_PANEL maps to ClosedLootBoxPanelCommand, and
        // HIDE_LOADING_PANEL maps to LoadingOpenFinishedCommand.
        m_commands = new AbstractCommand[]
        {
            new ChangeStateVehicleCommand("ON_VEHICLE_PRESSED", a_container),
            new ChangeStateGamePauseCommand("ON_HUD_PAUSE_PRESSED", a_container),
            new ChangeStateWorkBoardCommand("ON_CHANGE_WORKORDER_SELECT_STATE", a_container),
            new ChangeStateMenuLeaderboardCommand("ON_LEADERBOARD_PRESSED", a_container),
            new ChangeStateMenuSettingsCommand("ON_SETTINGS_PRESSED", a_container),
            new ChangeStateMenuShopCommand("ON_SHOP_PRESSED", a_container),
            new MenuStateCommand("MENU_SELECT_STATE", a_container),
            new WorkOrderSelectStateCommand("WORKORDER_SELECT_STATE", a_container),
            new BoosterMachineStateCommand("BOOSTER_MACHINE_STATE", a_container),
            new UpdateUpgradeItemsForUpgradePanelCommand("UPDATE_UPGRADE_ITEMS_FOR_UPGRADE_PANEL", a_container),
            new UpdateUpgradeItemsForDeliverySuccessCommand("UPDATE_UPGRADE_ITEMS_FOR_DELIVERY_SUCCES_", a_container),
            new CosmeticsStateCommand("MENU_COSMETICS_STATE", a_container),
            new ShopStateCommand("SHOP_STATE", a_container),
            new SettingsStateCommand("SETTINGS_STATE", a_container),
            new LeaderboardStateCommand("SHOW_LEADERBOARD", a_container),
            new GameCountdownStateCommand("COUNTDOWN_STATE", a_container),
            new GamePlayStateCommand("GAME_PLAY_STATE", a_container),
            new GamePauseStateCommand("GAME_PAUSE_STATE", a_container),
            new GameFailStateCommand("GAME_FAIL_STATE", a_container),
            new GameCompleteStateCommand("GAME_COMPLETE_STATE", a_container),
            new MenuSummaryStateCommand("MENU_SUMMARY_STATE", a_container),
            new PlayRunCommand("RUN_PLAY_REQUEST", a_container),
            new UpdateWalletCommand("UPDATE_WALLET", a_container),
            new UpdateLostPackageUICommand("UPDATE_LOST_PACKAGE_UI", a_container),
            new HideOpenMenuPanelsCommand("HIDE_OPEN_MENU_PANELS", a_container),
            new DestroyWorkOrderCommand("RUN_REFRESH_REQUEST", a_container),
            new CraftBoosterCommand("CRAFT_POWER_UP_PURCHASE_REQUEST", a_container),
            new ClaimLostPackageCommand("LOOT_REQUEST", a_container),
            new ClosedLootBoxPanelCommand("HIDE_LOOT_BOX_PANEL", a_container),
            new RetryRunCommand("ON_RETRY_PRESSED", a_container),
            new WorkOrderTimerFinishedCommand("ON_WORK_ORDER_TIMER_FINISHED", a_container),
            new SavePowerupsWatchAdGameOverCommand("ON_WATCH_AD_TO_SAVE_POWERUPS_PRESSED", a_container),
            new ShareScreenshotCommand("ON_SHARE_PRESSED", a_container),
            new PressedHomeDeliverySuccessCommand("ON_HOME_PRESSED_DELIVERY_SUCCESS", a_container),
            new UpgradeCosmeticsItemCommand("ON_COSMETIC_ITEM_PRESSED", a_container),
            new UpdateCosmeticTabCommand("ON_COSMETIC_TAB_PRESSED", a_container),
            new UpgradePurchaseCommand("ON_UPGRADE_ITEM_PRESSED", a_container),
            new OpenLootBoxCommand("ON_OPEN_LOOT_BOX_PRESSED", a_container),
            new PressedBackCommand("ON_BACK_PRESSED", a_container),
            new PressedGoPowerupCommand("ON_BOOSTER_MACHINE_GO", a_container),
            new PressedLootBoxWatchAdCommand("ON_LOOT_BOX_REWARDED_AD_PRESSED", a_container),
            new PressedFAQCommand("ON_FAQ_PRESSED", a_container),
            new LogInFacebookCommand("ON_FACEBOOK_LOGINOUT_PRESSED", a_container),
            new OpenEmailSupportCommand("ON_EMAIL_SUPPORT", a_container),
            new OpenEmailFeedbackCommand("ON_EMAIL_FEEDBACK", a_container),
            new SubscribeEmailCommand("ON_EMAIL_SUBSCRIBE", a_container),
            new OpenPrivacyPolicyCommand("ON_PRIVACY_POLICY", a_container),
            new RestorePurchaseCommand("ON_RESTORE_PURCHASE", a_container),
            new OpenMoreGamesCommand("ON_MORE_GAMES", a_container),
            new LogInOutAndroidCommand("ON_ANDROID_LOGIN", a_container),
            new PressedFacebookLikeBeanCommand("ON_FACEBOOK_LIKE_BEAN", a_container),
            new PressedFacebookLikeDalmeTorCommand("ON_FACEBOOK_LIKE_DALMETOR", a_container),
            new OpenTwitterCommand("ON_TWITTER_FOLLOW", a_container),
            new OpenNewsletterSignupCommand("ON_NEWSLETTER_SIGNUP", a_container),
            new PurchaseShopItemCommand("ON_SHOP_BUY_PRESSED", a_container),
            new SwitchTabShopCommand("ON_SHOP_TAB_PRESSED", a_container),
            new ResumePlayCommand("ON_RESUME_PRESSED", a_container),
            new UpdateSettingsCommand("UPDATE_SETTINGS", a_container),
            new BoosterMachineStartCommand("START_BOOSTER_MACHINE", a_container),
            new SetBoosterToDeliverCommand("UPDATE_BOOSTER_ICONS", a_container),
            new TurnOnDeliveredBoosterIconsCommand("TURN_ON_DELIVERED_BOOSTER", a_container),
            new BoosterIdleAnimationCommand("ENABLE_BOOSTER_INTERACTION", a_container),
            new ChangeWorkOrderTimeCommand("UPDATE_TIMERS", a_container),
            new ChangeBoosterTokenTimerCommand("UPDATE_TIMERS", a_container),
            new UpdateSelectedWorkOrderCommand("WORK_ORDER_SELECTED", a_container),
            new BuySlotWithGemsCommand("BUY_SLOT_WITH_GEMS", a_container),
            new FinishOrderBoardSlotTimerCommand("FINISH_ORDER_BOARD_SLOT_TIMER", a_container),
            new StartOrderBoardTimerCommand("WORK_ORDER_COMPLETE_ANIMATION_FINISHED", a_container),
            new WatchAdToDestroyWorkOrderCommand("WATCH_ADVERT_TO_FINISH_WORK_ORDER", a_container),
            new WatchAdToGetPowerUpCommand("WATCH_ADVERT_TO_GET_POWERUP", a_container),
            new SpendGemsToSavePowerupsCommand("ON_GAMEOVER_PAY_GEMS_TO_SAVE_POWERUPS_PRESSED", a_container),
            new TutorialStartStateCommand("ON_INTRO_ANIMATION_FINISHED", a_container),
            new LaunchBoosterCommand("ON_LAUNCH_BOOSTER_PRESSED", a_container),
            new TutorialAnimationCompleteCommand("TUTORIAL_ANIMATION_COMPLETE", a_container),
            new LoadingCloseFinishedCommand("LOADING_CLOSE_FINISHED", a_container),
            new LoadingOpenFinishedCommand("HIDE_LOADING_PANEL", a_container),
            new ToggleTutorialTipCommand("SET_LEVEL_UP_TIP_ACTIVE", a_container),
            new SetCompletedWorkorderToTimerCommand("SET_WORK_ORDER_TO_TIMER", a_container),
            new StopCarAndTopplePackagesCommand("BRING_CAR_TO_A_STOP", a_container),
            new NotEnoughGemsCommand("PLAYER_HAS_INSUFFICIENT_GEMS", a_container),
            new TapToUnlockPressedCommand("ON_TAP_TO_UNLOCK_BONUS_COSMETIC_PRESSED", a_container),

            new UpdateVipRewardDataCommand("UPDATE_VIP_REWARD_DATA", a_container),
            new OpenSocialEngagementCommand("OPEN_SOCIAL_PROMPT_OR_NOT", a_container),
            new VipStateCommand("VIP_STATE", a_container),
            new ClaimVipRewardCommand("REWARD_CLAIMED", a_container),
            new OpenVIPPassPopupCommand("VIP_PASS_BUTTON_PRESSED", a_container),

            // Native Share
            new NativeShareScreenshotCommand("ON_NATIVE_SHARE_PRESSED", a_container)
        };
    }
}
