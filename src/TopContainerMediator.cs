/*
 * Drives the top bar: it shows, hides and configures the TopContainer, pushes XP, gold and gem
 * totals into it, and turns its nine button events into messages. Subscriptions are made in Awake
 * and dropped in OnDestroy, so state updates reach the bar even while this component is disabled.
 * Button events are wired only between OnEnable and OnDisable. Several buttons share one message
 * key and differ only by their payload, so receivers must read the arguments to tell them apart.
 */
using UnityEngine;

public class TopContainerMediator : MonoBehaviour
{
    [SerializeField] private TopContainer m_topContainer;

    private MessageService m_messageService;

    private void Awake()
    {
        m_messageService = ServiceLocator.GetService<MessageService>();
        m_messageService.Subscribe(MessageKey.SET_TOP_CONTAINER, SetPanelHandler);
        m_messageService.Subscribe(MessageKey.HIDE_TOP_CONTAINER, HidePanelHandler);
        m_messageService.Subscribe(MessageKey.SHOW_TOP_CONTAINER, ShowPanelHandler);
        m_messageService.Subscribe(MessageKey.UPDATE_XP, OnUpdateLevel);
        m_messageService.Subscribe(MessageKey.UPDATE_GOLD, OnUpdateCoins);
        m_messageService.Subscribe(MessageKey.UPDATE_GEMS, OnUpdateGems);
    }

    private void OnDestroy()
    {
        m_messageService.Unsubscribe(MessageKey.SET_TOP_CONTAINER, SetPanelHandler);
        m_messageService.Unsubscribe(MessageKey.HIDE_TOP_CONTAINER, HidePanelHandler);
        m_messageService.Unsubscribe(MessageKey.SHOW_TOP_CONTAINER, ShowPanelHandler);
        m_messageService.Unsubscribe(MessageKey.UPDATE_XP, OnUpdateLevel);
        m_messageService.Unsubscribe(MessageKey.UPDATE_GOLD, OnUpdateCoins);
        m_messageService.Unsubscribe(MessageKey.UPDATE_GEMS, OnUpdateGems);
    }

    private void Start()
    {
    }

    private void OnEnable()
    {
        m_topContainer.LeaderboardPressed += OnLeaderboardPressed;
        m_topContainer.VehiclePressed += OnVehiclePressed;
        m_topContainer.CustomisePressed += OnCustomisePressed;
        m_topContainer.GemsPressed += OnGemsPressed;
        m_topContainer.CoinsPressed += OnCoinsPressed;
        m_topContainer.ShopOffersPressed += OnShopOffersPressed;
        m_topContainer.BackPressed += OnBackPressed;
        m_topContainer.SettingsPressed += OnSettingsPressed;
        m_topContainer.VipPressed += OnVipPressed;
    }
    
    private void OnDisable()
    {
        m_topContainer.LeaderboardPressed -= OnLeaderboardPressed;
        m_topContainer.VehiclePressed -= OnVehiclePressed;
        m_topContainer.CustomisePressed -= OnCustomisePressed;
        m_topContainer.GemsPressed -= OnGemsPressed;
        m_topContainer.CoinsPressed -= OnCoinsPressed;
        m_topContainer.ShopOffersPressed -= OnShopOffersPressed;
        m_topContainer.BackPressed -= OnBackPressed;
        m_topContainer.SettingsPressed -= OnSettingsPressed;
        m_topContainer.VipPressed -= OnVipPressed;
    }
    
    private void OnLeaderboardPressed()
    {
        m_messageService.Send(MessageKey.ON_LEADERBOARD_PRESSED);
    }
    
    private void OnVehiclePressed()
    {
        // Vehicle and Customise both send ON_VEHICLE_PRESSED; the bool is true for the vehicle
        // button and false for customise.
        m_messageService.Send(MessageKey.ON_VEHICLE_PRESSED, true);
    }
    
    private void OnCustomisePressed()
    {
        m_messageService.Send(MessageKey.ON_VEHICLE_PRESSED, false);
    }
    
    private void OnVipPressed()
    {
        m_messageService.Send(MessageKey.VIP_STATE, Origin.NONE);
    }
    
    private void OnGemsPressed()
    {
        // Gems, coins and shop offers all send ON_SHOP_PRESSED; the ShopState picks the shop tab
        // and the Origin records which HUD element opened it.
        m_messageService.Send(MessageKey.ON_SHOP_PRESSED, ShopState.GEMS, Origin.HUD_GEMS);
    }
    
    private void OnCoinsPressed()
    {
        m_messageService.Send(MessageKey.ON_SHOP_PRESSED, ShopState.COINS, Origin.HUD_COINS);
    }
    
    private void OnShopOffersPressed()
    {
        m_messageService.Send(MessageKey.ON_SHOP_PRESSED, ShopState.OFFERS, Origin.HUD_SHOP);
    }
    
    private void OnBackPressed()
    {
        m_messageService.Send(MessageKey.ON_BACK_PRESSED);
    }
    
    private void OnSettingsPressed()
    {
        m_messageService.Send(MessageKey.ON_SETTINGS_PRESSED);
    }
    
    private void OnUpdateLevel(params object[] a_data)
    {
        // Expects the first payload element to be a boxed int; the gold and gem handlers below
        // expect the same.
        var currentXp = (int) a_data[0];
        m_topContainer.UpdateLevel(currentXp);
    }

    private void OnUpdateCoins(params object[] a_data)
    {
        var coins = (int) a_data[0];
        m_topContainer.UpdateCoins(coins);
    }

    private void OnUpdateGems(params object[] a_data)
    {
        var gems = (int) a_data[0];
        // Gem totals are routed to UpdateJewels.
        m_topContainer.UpdateJewels(gems);
    }

    private void SetPanelHandler(params object[] a_data)
    {
        // Payload order is fixed: settings/back state, then the level component state, then the
        // coin component state.
        var topLeftSettingsBackState = (SettingsBackState) a_data[0];
        var levelComponentState = (ComponentState) a_data[1];
        var coinComponentState = (ComponentState) a_data[2];

        // The bar is activated before Set, so a SET message also reopens a bar that an earlier
        // HIDE turned off.
        m_topContainer.gameObject.SetActive(true);
        m_topContainer.Set(topLeftSettingsBackState, levelComponentState, coinComponentState);
    }

    private void HidePanelHandler(params object[] a_data)
    {
        // Hide and show only toggle the GameObject; whatever Set last applied stays as it was.
        m_topContainer.gameObject.SetActive(false);
    }

    private void ShowPanelHandler(params object[] a_data)
    {
        m_topContainer.gameObject.SetActive(true);
    }
}
