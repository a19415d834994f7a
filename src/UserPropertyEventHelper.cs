/*
 * Events from ads, loot boxes, requests and gem spending each pass through AddToCount, which keeps
 * a running total in PlayerPrefs and sends that total as a user property. Coin and gem balances
 * are not stored; they are read fresh and sent each time the assigned game state machine changes
 * state. The single shared instance is created on first use of Instance.
 */
using IxvoVia.Adverts;
using UnityEngine;

/// <summary>
/// Keeps the analytics user properties that the game's events change: the counts are kept in
/// PlayerPrefs between launches and sent on each change; the wallet is sent on each state change.
/// </summary>
public class UserPropertyEventHelper
{
    private const string c_prefsKeyPrefix = "UserProperty_";

    private static UserPropertyEventHelper s_instance;

    public static UserPropertyEventHelper Instance
    {
        get
        {
            if (s_instance == null)
            {
                s_instance = new UserPropertyEventHelper();
            }
            return s_instance;
        }
    }

    public GameStateMachine GameStateMachine
    {
        // Each assignment adds one more subscription, so assigning the same machine twice sends
        // the balances twice per state change.
        set { value.StateChange += StateChangeHandler; }
    }

    public void OnRequestAttempt()
    {
        AddToCount(AnalyticsHelper.BeanUserProperty.REQUEST_ATTEMPTS_COUNT, 1);
    }

    public void OnAdCompleted(AdvertTypeEnum a_advertType)
    {
        // Advert types other than these two are not counted.
        if (a_advertType == AdvertTypeEnum.REWARDED_VIDEO)
        {
            AddToCount(AnalyticsHelper.BeanUserProperty.REWARDED_ADS_COMPLETED, 1);
        }
        else if (a_advertType == AdvertTypeEnum.INTERSTITIAL)
        {
            AddToCount(AnalyticsHelper.BeanUserProperty.INT_ADS_COMPLETED, 1);
        }
    }

    public void OnLootBoxOpened()
    {
        AddToCount(AnalyticsHelper.BeanUserProperty.TOTAL_LOOTBOXES_OPENED, 1);
    }

    /// <summary>
    /// a_itemType is the spent consumable's type name; only gems are counted.
    /// </summary>
    public void OnConsumableGameItemSpent(string a_itemType, int a_amount, Origin a_origin)
    {
        // Matched against the type's full name string, so a_itemType must be written the same way.
        if (a_itemType == typeof(GemConsumable).ToString())
        {
            AddToCount(AnalyticsHelper.BeanUserProperty.GEMS_SPENT_COUNT, a_amount);
        }
    }

    private void AddToCount(AnalyticsHelper.BeanUserProperty a_property, int a_amount)
    {
        // The enum's name is appended, e.g. "UserProperty_GEMS_SPENT_COUNT".
        string temp_key = c_prefsKeyPrefix + a_property;
        // A missing key reads as 0, so the first call stores a_amount; with 4 stored and a_amount
        // 3, 7 is saved and sent as "7".
        int temp_count = PlayerPrefs.GetInt(temp_key) + a_amount;
        PlayerPrefs.SetInt(temp_key, temp_count);
        // Writes to disk right away, so the total survives the app being killed.
        PlayerPrefs.Save();
        AnalyticsHelper.SetUserProperty(a_property, temp_count.ToString());
    }

    private void StateChangeHandler(GameState a_newState)
    {
        GameItemsConfig temp_items = ServiceLocator.GetService<GameConfigService>().GameItemConfig;
        AnalyticsHelper.SetUserProperty(AnalyticsHelper.BeanUserProperty.CURRENT_COINS, temp_items.GetNumConsumableOwned<GoldConsumable>().ToString());
        AnalyticsHelper.SetUserProperty(AnalyticsHelper.BeanUserProperty.CURRENT_GEMS, temp_items.GetNumConsumableOwned<GemConsumable>().ToString());
    }
}
