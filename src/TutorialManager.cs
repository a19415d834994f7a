using System;
using IxvoVia.PopupManager;
using UnityEngine;

/// <summary>
/// Keeps the tutorial's progress and shows its popups and tips. A step is complete when the player
/// owns its tutorial item; the items of the game config's TutorialItems are in TutorialStep order.
/// </summary>
public class TutorialManager : MonoBehaviour
{
    [SerializeField] private LocalisationData m_localisationData;

    private GameConfigService m_gameConfigService;
    private MessageService m_messageService;

    public event Action TutorialStoryRunOkayPressed;
    public event Action TutorialRequestPressed;
    public event Action TutorialLostPackagePressed;
    public event Action TutorialShopPressed;
    public event Action TutorialUpgradesPressed;

    /// <summary>
    /// True from the story run's start until it is complete, so a retry or resume goes back to the
    /// tutorial run.
    /// </summary>
    public bool IsRetryFromTutorial { get; set; }

    private void Awake()
    {
        m_gameConfigService = ServiceLocator.GetService<GameConfigService>();
        m_messageService = ServiceLocator.GetService<MessageService>();
    }

    public bool IsComplete(TutorialStep a_step)
    {
        return m_gameConfigService.GameItemConfig.IsItemOwned(GetStepItem(a_step).m_itemID);
    }

    /// <summary>
    /// The step's item is given and saved.
    /// </summary>
    public void SetComplete(TutorialStep a_step)
    {
        m_gameConfigService.GameItemConfig.PurchaseItem(GetStepItem(a_step).m_itemID, null, 1, true, true, true, Origin.NONE);
    }

    /// <summary>
    /// Completes every step up to the level-up one.
    /// </summary>
    public void ClearPreLevelTwoTutorials()
    {
        for (TutorialStep temp_step = TutorialStep.STORY_RUN; temp_step <= TutorialStep.LEVEL_UP; temp_step++)
        {
            if (!IsComplete(temp_step))
            {
                SetComplete(temp_step);
            }
        }
    }

    #region Popups

    public void ShowStoryRunPopup()
    {
        OpenPopup(null, m_localisationData.TutorialPopupFineStoryRun, OnStoryRunOkayPressed);
    }

    public void ShowOrderBoardTipPopup()
    {
        if (!IsComplete(TutorialStep.ORDER_BOARD_TIP_POPUP))
        {
            OpenPopup(m_localisationData.TutorialPopupDeliverPackages, m_localisationData.TutorialPopupEarnCoins, OnOrderBoardTipOkayPressed);
        }
    }

    public void ShowBoosterTipPopup()
    {
        if (!IsComplete(TutorialStep.BOOSTER_MACHINE))
        {
            OpenPopup(m_localisationData.TutorialOverlayMBeanBootOMatic, m_localisationData.TutorialOverlayAdd3Boosters, () => SetComplete(TutorialStep.BOOSTER_MACHINE));
        }
    }

    #endregion

    #region Tips

    /// <summary>
    /// Shown once, after the order board popup: the step is completed and the board refreshed, so
    /// it fills with the tutorial's orders.
    /// </summary>
    public void ShowOrderDeliveryTip()
    {
        if (IsComplete(TutorialStep.ORDER_BOARD_TIP_POPUP) && !IsComplete(TutorialStep.ORDER_DELIVERY_TIP))
        {
            SetComplete(TutorialStep.ORDER_DELIVERY_TIP);
            m_messageService.Send("WORKORDER_SELECT_STATE", true, false);
            m_messageService.Send("SHOW_TUTORIAL_TIP", TutorialTip.ORDER_DELIVERY);
        }
    }

    /// <summary>
    /// Shown on the board until the first special package is delivered.
    /// </summary>
    public void ShowOrderSpecialTip()
    {
        if (IsComplete(TutorialStep.ORDER_DELIVERY_TIP) && !IsComplete(TutorialStep.ORDER_SPECIAL_DELIVERY))
        {
            m_messageService.Send("SHOW_TUTORIAL_TIP", TutorialTip.ORDER_SPECIAL);
        }
    }

    public void ShowLevelUpTip()
    {
        if (!IsComplete(TutorialStep.LEVEL_UP))
        {
            m_messageService.Send("SHOW_TUTORIAL_TIP", TutorialTip.UPGRADE_LEVEL);
        }
    }

    public void HideTips()
    {
        m_messageService.Send("HIDE_TUTORIAL_TIP");
    }

    #endregion

    /// <summary>
    /// The first special package delivered gives the tutorial box, the second the second tutorial
    /// box; after that it is a plain special delivery.
    /// </summary>
    public LootBoxType GetSpecialPackageType()
    {
        if (!IsComplete(TutorialStep.ORDER_SPECIAL_DELIVERY))
        {
            return LootBoxType.TUTORIAL_BOX;
        }
        return IsComplete(TutorialStep.SECOND_SPECIAL_DELIVERY) ? LootBoxType.SPECIAL_DELIVERY : LootBoxType.TUTORIAL_BOX_2;
    }

    /// <summary>
    /// A won run that delivered its special package completes the first pending special delivery
    /// step.
    /// </summary>
    public void WorkOrderCompletedViaRun(bool a_isSpecialPackageDelivered)
    {
        if (!a_isSpecialPackageDelivered)
        {
            return;
        }
        if (!IsComplete(TutorialStep.ORDER_SPECIAL_DELIVERY))
        {
            SetComplete(TutorialStep.ORDER_SPECIAL_DELIVERY);
        }
        else if (!IsComplete(TutorialStep.SECOND_SPECIAL_DELIVERY))
        {
            SetComplete(TutorialStep.SECOND_SPECIAL_DELIVERY);
        }
    }

    private GCGameItemReference GetStepItem(TutorialStep a_step)
    {
        TutorialItems temp_items = m_gameConfigService.GameConfig.TutorialItems;
        GCGameItemReference[] temp_stepItems =
        {
            temp_items.StoryRun, temp_items.OrderBoardTip, temp_items.OrderDelivery, temp_items.OrderSpecial,
            temp_items.SpecialCleared, temp_items.LevelUp, temp_items.SecondSpecial, temp_items.BoosterMachine
        };
        return temp_stepItems[(int)a_step];
    }

    private void OpenPopup(string a_title, string a_body, Action a_onOkay)
    {
        PopUpConfig temp_config = new PopUpConfig();
        temp_config.m_closingOptions = PopUpClosingOption.TAP_DECISION_BUTTONS;
        temp_config.m_firstButton = new PopUpButtonConfig(m_localisationData.TutorialButtonOkay, a_onOkay, PopUpButtonColor.GREEN);
        temp_config.SetTitleText(a_title);
        temp_config.SetBodyText(a_body);
        PopUpManager.Instance.OpenPopUp(temp_config);
    }

    private void OnStoryRunOkayPressed()
    {
        if (TutorialStoryRunOkayPressed != null)
        {
            TutorialStoryRunOkayPressed();
        }
    }

    /// <summary>
    /// The board's tip is the tutorial's request screen: its Okay is the request press.
    /// </summary>
    private void OnOrderBoardTipOkayPressed()
    {
        if (TutorialRequestPressed != null)
        {
            TutorialRequestPressed();
        }
        SetComplete(TutorialStep.ORDER_BOARD_TIP_POPUP);
        ShowOrderDeliveryTip();
    }
}
