/*
 * Turns game events into UI notification badges. Awake fetches the config and message services and
 * publishes the singleton. Start subscribes to the upgrade-check message and registers one unlock
 * callback for each common, rare and epic skin, topper, trail and wheel type. Each newly owned
 * cosmetic then raises a badge in its slot's group unless it is that slot's default item.
 * Upgrade-check messages set or clear a single badge keyed by the upgrade panel ID.
 */
using UnityEngine;

public class UiNotificationHelper : MonoBehaviour
{
    public static UiNotificationHelper Instance { get; private set; }

    /// <summary>
    /// Key under which the single upgrades badge is sent and cleared.
    /// </summary>
    private string m_upgradePanelID = "UpgradePanel";

    private enum UpgradeTypeToCheck
    {
        ENGINE,
        SUSPENSION,
        GRIP,
        HANDLING,
        ALL
    }

    private GameItemsConfig m_gameItemConfig;

    private MessageService m_messageService;
    private ElveDorGameConfig m_gameConfig;


    [SerializeField]
    private VehicleData m_vehicleData;

    /// <summary>
    /// Services are resolved here so they are ready when Start subscribes; Instance is overwritten
    /// by the last helper to wake.
    /// </summary>
    private void Awake()
    {
        UiNotificationHelper.Instance = this;
        this.m_gameItemConfig = ServiceLocator.GetService<GameConfigService>().GameItemConfig;
        this.m_gameConfig = ServiceLocator.GetService<GameConfigService>().GameConfig;
        this.m_messageService = ServiceLocator.GetService<MessageService>();
    }

    /// <summary>
    /// Rarity does not matter: every rarity of a slot uses the same handler.
    /// </summary>
    private void Start()
    {
        this.m_messageService.Subscribe("CHECK_UPGRADE_NOTIFICATION", this.CheckForAvailableUpgrades);
        this.m_gameItemConfig.RegisterOnNewItemOwnedCallback<CommonSkinNonConsumable>(this.OnSkinItemUnlocked);
        this.m_gameItemConfig.RegisterOnNewItemOwnedCallback<CommonTopperNonConsumable>(this.OnTopperItemUnlocked);
        this.m_gameItemConfig.RegisterOnNewItemOwnedCallback<CommonTrailNonConsumable>(this.OnTrailItemUnlocked);
        this.m_gameItemConfig.RegisterOnNewItemOwnedCallback<CommonWheelNonConsumable>(this.OnWheelItemUnlocked);
        this.m_gameItemConfig.RegisterOnNewItemOwnedCallback<RareSkinNonConsumable>(this.OnSkinItemUnlocked);
        this.m_gameItemConfig.RegisterOnNewItemOwnedCallback<RareTopperNonConsumable>(this.OnTopperItemUnlocked);
        this.m_gameItemConfig.RegisterOnNewItemOwnedCallback<RareTrailNonConsumable>(this.OnTrailItemUnlocked);
        this.m_gameItemConfig.RegisterOnNewItemOwnedCallback<RareWheelNonConsumable>(this.OnWheelItemUnlocked);
        this.m_gameItemConfig.RegisterOnNewItemOwnedCallback<EpicSkinNonConsumable>(this.OnSkinItemUnlocked);
        this.m_gameItemConfig.RegisterOnNewItemOwnedCallback<EpicTopperNonConsumable>(this.OnTopperItemUnlocked);
        this.m_gameItemConfig.RegisterOnNewItemOwnedCallback<EpicTrailNonConsumable>(this.OnTrailItemUnlocked);
        this.m_gameItemConfig.RegisterOnNewItemOwnedCallback<EpicWheelNonConsumable>(this.OnWheelItemUnlocked);
    }

    /// <summary>
    /// Unsubscribes the same message handler that Start subscribed.
    /// </summary>
    private void OnDestroy()
    {
        this.m_messageService.Unsubscribe("CHECK_UPGRADE_NOTIFICATION", this.CheckForAvailableUpgrades);
    }

    /// <summary>
    /// Each unlock handler compares the item with its slot's default item, so the starting item
    /// never raises a badge. Any other item sends a notification keyed by its ID in that slot's
    /// group.
    /// </summary>
    private void OnSkinItemUnlocked(GCNonConsumableGameItem a_item)
    {
        if(a_item.ID == this.m_gameConfig.DefaultSkin.m_itemID)
        {
            return;
        }

        UINotificationManager.Instance.SendUINotification(a_item.ID, UINotificationManager.UINotificationGroup.SKINS, true);
    }

    private void OnTopperItemUnlocked(GCNonConsumableGameItem a_item)
    {
        if(a_item.ID == this.m_gameConfig.DefaultTopper.m_itemID)
        {
            return;
        }
        UINotificationManager.Instance.SendUINotification(a_item.ID, UINotificationManager.UINotificationGroup.TOPPERS, true);
    }

    private void OnTrailItemUnlocked(GCNonConsumableGameItem a_item)
    {
        if (a_item.ID == this.m_gameConfig.DefaultTrail.m_itemID)
        {
            return;
        }
        UINotificationManager.Instance.SendUINotification(a_item.ID, UINotificationManager.UINotificationGroup.TRAILS, true);
    }

    private void OnWheelItemUnlocked(GCNonConsumableGameItem a_item)
    {
        if (a_item.ID == this.m_gameConfig.DefaultWheel.m_itemID)
        {
            return;
        }
        UINotificationManager.Instance.SendUINotification(a_item.ID, UINotificationManager.UINotificationGroup.WHEELS, true);
    }

    /// <summary>
    /// Ignores the message when no UINotificationManager exists yet, so the request is dropped
    /// rather than deferred.
    /// </summary>
    private void CheckForAvailableUpgrades(object[] a_data)
    {
        if (UINotificationManager.Instance == null)
        {
            return;
        }

        // The payload's first element must be a bool. True raises the upgrades badge and false
        // clears it; an empty array or a non-bool value throws here.
        bool notify = (bool)a_data[0];
        if(notify)
        {
            UINotificationManager.Instance.SendUINotification(this.m_upgradePanelID, UINotificationManager.UINotificationGroup.UPGRADES, true);
        }
        else
        {
            UINotificationManager.Instance.ClearUINotification(this.m_upgradePanelID, true);
        }
        
    }
}
