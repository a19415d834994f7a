using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The booster machine: holds the boosters still to be won and the next free icon slot, prices the
/// token, advert and gem buttons, takes the payment and hands a random booster out.
/// </summary>
public class BoosterMachineManager : MonoBehaviour
{
    [SerializeField]
    private TransactionManager m_transactionManager;

    private GameConfigService m_gameConfigService;
    private GameBalanceService m_gameBalanceService;
    private MessageService m_messageService;

    private List<BoosterUIDataItem> m_boosterUIItemsPool = new List<BoosterUIDataItem>();

    /// <summary>
    /// The icon slot the next crafted booster fills; the slots before it hold the boosters owned.
    /// </summary>
    private int m_currentBoosterIconIndex;

    private void Awake()
    {
        m_gameConfigService = ServiceLocator.GetService<GameConfigService>();
        m_gameBalanceService = ServiceLocator.GetService<GameBalanceService>();
        m_messageService = ServiceLocator.GetService<MessageService>();
    }

    public void SetBoosterUIItemsPool(List<BoosterUIDataItem> a_boosterUIItems)
    {
        m_boosterUIItemsPool = a_boosterUIItems;
    }

    public void SetCurrentBoosterIconIndex(int a_index)
    {
        m_currentBoosterIconIndex = a_index;
    }

    /// <summary>
    /// Token, advert and gem buttons with their balance costs. Each is enabled while the machine is
    /// unlocked and has a booster left; the token one also needs the tokens. The gem one stays
    /// pressable with too few gems, so the press can offer gems.
    /// </summary>
    public List<BoosterButtonUIDataItem> GetBoosterPurchaseButtonUIItems(LevelupRewardData a_levelupRewardData, GamePlayerService a_gamePlayerService)
    {
        GameBalanceData temp_balance = m_gameBalanceService.Data;
        bool temp_canCraft = HasBoosterToCraft() && a_levelupRewardData.IsBoosterMachineAvalable(a_gamePlayerService.GetPlayerLevel());

        return new List<BoosterButtonUIDataItem>
        {
            new BoosterButtonUIDataItem { ButtonType = BoosterMachineButtonType.Token, Amount = temp_balance.TokenCostToPurchasePowerup, IsEnabled = temp_canCraft && HasTokensToCraft() },
            new BoosterButtonUIDataItem { ButtonType = BoosterMachineButtonType.Advert, Amount = temp_balance.AdvertCostToPurchasePowerup, IsEnabled = temp_canCraft },
            new BoosterButtonUIDataItem { ButtonType = BoosterMachineButtonType.Gem, Amount = temp_balance.GemCostToPurchasePowerup, IsEnabled = temp_canCraft }
        };
    }

    /// <summary>
    /// Pays for the craft the way the item's button says: a token (and starts the token timer),
    /// gems (or offers gems when short), or an advert whose success crafts the booster.
    /// </summary>
    public void CraftPowerUp(CraftableBoosterDataItem a_craftableBoosterDataItem)
    {
        GameBalanceData temp_balance = m_gameBalanceService.Data;

        switch (a_craftableBoosterDataItem.ButtonType)
        {
            case BoosterMachineButtonType.Token:
                if (m_transactionManager.SpendAmountOfItem<BoosterTokenConsumable>(temp_balance.TokenCostToPurchasePowerup, Origin.PURCHASE_BOOSTER))
                {
                    a_craftableBoosterDataItem.BoosterTokenManager.SetBoosterTokenTimer();
                    CraftBooster(a_craftableBoosterDataItem);
                }
                break;
            case BoosterMachineButtonType.Gem:
                if (m_transactionManager.SpendAmountOfItem<GemConsumable>(temp_balance.GemCostToPurchasePowerup, Origin.PURCHASE_BOOSTER))
                {
                    CraftBooster(a_craftableBoosterDataItem);
                }
                else
                {
                    m_messageService.Send("PLAYER_HAS_INSUFFICIENT_GEMS", temp_balance.GemCostToPurchasePowerup - m_gameConfigService.GameItemConfig.GetNumConsumableOwned<GemConsumable>());
                }
                break;
            case BoosterMachineButtonType.Advert:
                m_messageService.Send("WATCH_ADVERT_TO_GET_POWERUP", new WatchAdSuccess(CraftBooster), a_craftableBoosterDataItem);
                break;
        }
    }

    /// <summary>
    /// The unlock trigger of the slot the last crafted booster went into.
    /// </summary>
    public int GetBoosterDeliveryTrigger(int[] a_boosterDeliveryTriggers)
    {
        return a_boosterDeliveryTriggers[m_currentBoosterIconIndex - 1];
    }

    /// <summary>
    /// Shows or hides the icons of the slots already filled.
    /// </summary>
    public void SetBoosterIconStackingState(bool a_state, List<GameObject> a_boosterIcons)
    {
        for (int i = 0; i < m_currentBoosterIconIndex; i++)
        {
            a_boosterIcons[i].SetActive(a_state);
        }
    }

    /// <summary>
    /// GO follows a_state; the purchase buttons also need a booster left, and the token one the
    /// tokens.
    /// </summary>
    public void SetButtonsInteractable(Button a_tokenButton, Button a_adButton, Button a_gemButton, bool a_state, Button a_goButton)
    {
        bool temp_canCraft = a_state && HasBoosterToCraft();
        a_tokenButton.interactable = temp_canCraft && HasTokensToCraft();
        a_adButton.interactable = temp_canCraft;
        a_gemButton.interactable = temp_canCraft;
        a_goButton.interactable = a_state;
    }

    /// <summary>
    /// Once paid: a random booster leaves the pool, shows on the machine and goes into the next icon
    /// slot (shown on delivery), is logged with the button paid with, and is asked for with the
    /// pressed button's trigger, which CraftBoosterCommand grants and animates.
    /// </summary>
    private void CraftBooster(CraftableBoosterDataItem a_craftableBoosterDataItem)
    {
        BoosterUIDataItem temp_booster = m_boosterUIItemsPool[Random.Range(0, m_boosterUIItemsPool.Count)];
        m_boosterUIItemsPool.Remove(temp_booster);

        a_craftableBoosterDataItem.UnlockedIcon.sprite = temp_booster.Sprite;
        a_craftableBoosterDataItem.BoosterImages[m_currentBoosterIconIndex].sprite = temp_booster.Sprite;
        m_currentBoosterIconIndex++;

        AnalyticsHelper.Instance.LogBoosterPurchased(temp_booster.Type, a_craftableBoosterDataItem.ButtonType);
        m_messageService.Send("CRAFT_POWER_UP_PURCHASE_REQUEST", temp_booster, a_craftableBoosterDataItem.PressTriggers[(int)a_craftableBoosterDataItem.ButtonType]);
    }

    private bool HasBoosterToCraft()
    {
        return m_boosterUIItemsPool.Count > 0;
    }

    private bool HasTokensToCraft()
    {
        return m_gameConfigService.GameItemConfig.GetNumConsumableOwned<BoosterTokenConsumable>() >= m_gameBalanceService.Data.TokenCostToPurchasePowerup;
    }
}
