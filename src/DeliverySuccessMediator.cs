/*
 * Drives the end-of-delivery panel from game messages and relays its button presses back out as
 * messages. Message handlers are registered for the object's whole lifetime, while panel events
 * are wired only between OnEnable and OnDisable. ShowPanelHandler fills the panel and remembers
 * the special package type that OnLootPressed later sends. The home button is rewired for each run
 * with an advert request. Package spawns are turned into one of three animation triggers.
 */
using IxvoVia.Adverts.AdvertRequests;
using UnityEngine;
using UnityEngine.UI;

public class DeliverySuccessMediator : MonoBehaviour
{
    [SerializeField]
    private DeliverySuccessPanel m_deliverySuccessPanel;
    [SerializeField]
    private Button m_homeButton;
    [SerializeField]
    private LevelUpPanel m_levelUpPanel;
    [SerializeField]
    private Button m_upgradeButton;

    private MessageService m_messageService;
    private GameConfigService m_gameConfigService;
    private GameBalanceService m_gameBalanceService;
    private GamePlayerService m_gamePlayerService;
    private LootBoxType m_specialPackageType;

    private void Awake()
    {
        m_messageService = ServiceLocator.GetService<MessageService>();
        m_messageService.Subscribe("SHOW_DELIVERY_SUCCESS_PANEL", ShowPanelHandler);
        m_messageService.Subscribe("HIDE_DELIVERY_SUCCESS_PANEL", HidePanelHandler);
        m_messageService.Subscribe("GAME_CONTINUE_ADD_BUTTON_LISTENER", AddGameContinueButtonListener);
        m_messageService.Subscribe("SET_DELIVERY_SUCCESS_UPGRADES_PANEL", SetUpgradesPanelHandler);

        m_gameConfigService = ServiceLocator.GetService<GameConfigService>();
    }

    private void OnDestroy()
    {
        m_messageService.Unsubscribe("SHOW_DELIVERY_SUCCESS_PANEL", ShowPanelHandler);
        m_messageService.Unsubscribe("HIDE_DELIVERY_SUCCESS_PANEL", HidePanelHandler);
        m_messageService.Unsubscribe("GAME_CONTINUE_ADD_BUTTON_LISTENER", AddGameContinueButtonListener);
        m_messageService.Unsubscribe("SET_DELIVERY_SUCCESS_UPGRADES_PANEL", SetUpgradesPanelHandler);
    }

    private void AddGameContinueButtonListener(object[] a_data)
    {
        // Earlier runtime listeners are cleared first so repeated messages do not stack calls.
        // After this, a press runs the panel's home handler and then ShowAd on the advert request
        // in a_data[0].
        m_homeButton.onClick.RemoveAllListeners();
        m_homeButton.onClick.AddListener(m_deliverySuccessPanel.OnHomePressed);
        m_homeButton.onClick.AddListener(((AbstractAdvertRequest)a_data[0]).ShowAd);
    }

    private void Start()
    {
        HidePanel();
    }

    private void OnEnable()
    {
        m_deliverySuccessPanel.HomePressed += OnHomePressed;
        m_deliverySuccessPanel.LootPressed += OnLootPressed;
        m_deliverySuccessPanel.UpgradePressed += OnUpgradePressed;
        m_deliverySuccessPanel.FreeBoxPressed += OnFreeButtonPressed;
        m_deliverySuccessPanel.SpawnPackage += OnSpawnPackage;
    }

    private void OnDisable()
    {
        m_deliverySuccessPanel.HomePressed -= OnHomePressed;
        m_deliverySuccessPanel.LootPressed -= OnLootPressed;
        m_deliverySuccessPanel.UpgradePressed -= OnUpgradePressed;
        m_deliverySuccessPanel.FreeBoxPressed -= OnFreeButtonPressed;
        m_deliverySuccessPanel.SpawnPackage -= OnSpawnPackage;
    }

    private void OnSpawnPackage(StackPackageContainer a_container)
    {
        int trigger = GetStackPackageAnimationTrigger(a_container);
        m_deliverySuccessPanel.TriggerPackageAnimation(trigger);
    }

    /// <summary>
    /// Picks a trigger from AnimationTriggers, which needs at least three entries. Index 1 is used
    /// while more packages have been delivered than the current index. Otherwise index 2 is used if
    /// the package at the current index is special, and index 0 if it is not. Example: 3 delivered
    /// with index 2 gives the spawn trigger; 2 delivered with index 2 looks at Packages[2], so that
    /// index must then be in range.
    /// </summary>
    public int GetStackPackageAnimationTrigger(StackPackageContainer a_container)
    {
        const int reg = 0;
        const int spawn = 1;
        const int special = 2;
        if (a_container.AmountOfPackagesDelivered > a_container.CurrentPackageIndex)
        {
            return a_container.AnimationTriggers[spawn];
        }
        else if (a_container.StackDisplay.GetIfPackageTypeIsSpecial(a_container.Packages[a_container.CurrentPackageIndex]))
        {
            return a_container.AnimationTriggers[special];
        }
        else
        {
            return a_container.AnimationTriggers[reg];
        }
    }

    private void OnHomePressed()
    {
        HidePanel();
        m_messageService.Send("ON_HOME_PRESSED_DELIVERY_SUCCESS");
    }

    private void OnLootPressed()
    {
        // Sends the type cached by the last ShowPanelHandler call; before any show it is the
        // enum's default value.
        m_messageService.Send("ON_OPEN_LOOT_BOX_PRESSED", GetSpecialPackageType(), Origin.RUN_COMPLETION);
    }

    private void OnFreeButtonPressed()
    {
        m_messageService.Send("ON_SHOP_PRESSED");
        m_messageService.Send("PRESSED_FREE_BOX_BUTTON");
    }

    private LootBoxType GetSpecialPackageType()
    {
        return m_specialPackageType;
    }

    private void OnUpgradePressed(UpgradeUIDataItem a_upgradeUIDataItem)
    {
        // The level-up panel is filled with the same item that was sent in the message, then
        // shown.
        m_messageService.Send("ON_UPGRADE_ITEM_PRESSED", a_upgradeUIDataItem, Origin.RUN_COMPLETION);
        m_levelUpPanel.SetItems(a_upgradeUIDataItem);
        m_levelUpPanel.gameObject.SetActive(true);
    }

    private void SetUpgradesPanelHandler(params object[] a_data)
    {
        // a_data is [UpgradeUIDataItem, bool whether to show the new upgrade].
        UpgradeUIDataItem dataItem = (UpgradeUIDataItem)a_data[0];
        bool showNewUpgrade = (bool)a_data[1];
        m_deliverySuccessPanel.SetItems(dataItem, showNewUpgrade);
    }

    private void ShowPanelHandler(params object[] a_data)
    {
        // a_data is [DeliverySuccessUIDataItem, bool level-up flag]. The panel is activated if
        // needed before Populate, and the type is cached afterwards for the loot button.
        DeliverySuccessUIDataItem dataItem = (DeliverySuccessUIDataItem)a_data[0];
        bool levelUp = (bool)a_data[1];
        if(!m_deliverySuccessPanel.gameObject.activeSelf)
        {
            m_deliverySuccessPanel.gameObject.SetActive(true);
        }

        m_deliverySuccessPanel.Populate(dataItem, levelUp);
        m_specialPackageType = dataItem.SpecialPackageType;
    }

    private void HidePanelHandler(params object[] a_data)
    {
        HidePanel();
    }

    private void HidePanel()
    {
        m_deliverySuccessPanel.gameObject.SetActive(false);
    }
}
