/*
 * Runs the delivery success screen as a chain of animation callbacks. With the opening animation,
 * the intro event shows the coin amount. The gold bar then fills to GoldOwnedMinusTip and the
 * stack animation starts. Each stack spawn event either raises SpawnPackage or, once
 * m_currentPackageIndex reaches the package count, picks the extra-coins or lost-box animation.
 * The delivery-complete banner follows, and its end reveals one result button.
 * TriggerPackageAnimation advances m_currentPackageIndex, while Populate resets it and
 * OnSpawnPackage reads it. Helper events are subscribed only while the panel is enabled.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Bundles what a SpawnPackage listener needs for one step. Packages holds the same list reference
/// as the stack data, not a copy. AnimationTriggers arrives in StackAnimationHelper's order:
/// undelivered, delivered, special.
/// </summary>
public class StackPackageContainer
{
    #region Public Properties
    public int[] AnimationTriggers;
    public int CurrentPackageIndex;
    public int AmountOfPackagesInRun;
    public int AmountOfPackagesDelivered;
    public StackDisplay StackDisplay;
    public List<int> Packages;
    #endregion

    #region Constructor

    public StackPackageContainer(int[] a_animationTriggers, int a_currentPackageIndex, int a_amountOfPackagesInRun, int a_amountOfPackagesDelivered, StackDisplay a_stackDisplay, List<int> a_packages)
    {
        AnimationTriggers = a_animationTriggers;
        CurrentPackageIndex = a_currentPackageIndex;
        AmountOfPackagesInRun = a_amountOfPackagesInRun;
        AmountOfPackagesDelivered = a_amountOfPackagesDelivered;
        StackDisplay = a_stackDisplay;
        Packages = a_packages;
    }
    #endregion
}

public class DeliverySuccessPanel : MonoBehaviour
{
    #region Serialize Fields

    [SerializeField]
    private Image m_backgroundImage;

    [SerializeField]
    private TextMeshProUGUI m_coinsEarnedText;

    [SerializeField]
    private TextMeshProUGUI m_tipAmountText;

    [SerializeField]
    private GameObject m_extraCoins;

    [SerializeField]
    private GameObject m_lostBoxFound;

    [SerializeField]
    private StackDisplay m_stackDisplay;

    [SerializeField]
    private UpgradeProgressDisplay m_upgradeProgressDisplay;

    [SerializeField]
    private Image m_characterImage;

    [SerializeField]
    private GameObject m_homeButton;

    [SerializeField]
    private GameObject m_upgradesButton;

    [SerializeField]
    private GameObject m_specialPackageDeliveryButton;

    [SerializeField]
    private GameObject m_freeBoxButton;

    [SerializeField]
    private List<TextMeshProUGUI> m_packagesValueAmount;

    [SerializeField]
    private DeliverysuccessSpriteData m_deliverysuccessSpriteData;

    [SerializeField]
    private Animator m_buttonAnimator;

    [SerializeField]
    private GameObject[] m_coinParticles;

    [Header("Animation Helpers")]
    [SerializeField]
    private StackAnimationHelper m_stackAnimationHelper;

    [SerializeField]
    private CoinInformationAnimationHelper m_coinInformationAnimationHelper;

    [SerializeField]
    private DeliveryCompleteAnimationHelper m_deliveryCompleteAnimationHelper;
    #endregion

    #region Privates

    public event Action HomePressed;
    public event Action LootPressed;
    public event Action<UpgradeUIDataItem> UpgradePressed;
    public event Action FreeBoxPressed;
    public event Action<StackPackageContainer> SpawnPackage;

    /// <summary>
    /// Reset to 0 by Populate and incremented once per TriggerPackageAnimation. It selects the
    /// package animator and multiplies the per-package tip.
    /// </summary>
    private int m_currentPackageIndex;
    private bool m_isUpgradeReady;
    private DeliverySuccessUIDataItem m_deliverySuccessUIItemData;
    /// <summary>
    /// Stays false when Populate runs without the opening animation, so the special package button
    /// is not offered on a re-show.
    /// </summary>
    private bool m_isSpecialPackageDelivered;
    private bool m_showFreeLootBox;

    private readonly int m_showHomeAnimation = Animator.StringToHash("Show Home Button");
    private readonly int m_showSpecialButtonAnimation = Animator.StringToHash("Special Button");
    #endregion

    #region Mono Functions

    private void OnEnable()
    {
        m_coinInformationAnimationHelper.OnCoinAmountShowFinished += OnCoinAmountShowFinished;
        m_coinInformationAnimationHelper.OnShowExtraCoinsAndLostboxFinished += OnShowExtraCoinsAndLostboxFinished;
        m_deliveryCompleteAnimationHelper.OnDeliveryCompleteFinished += OnDeliveryCompleteFinished;
        m_stackAnimationHelper.OnSpawnPackage += OnSpawnPackage;
    }

    private void OnDisable()
    {
        m_coinInformationAnimationHelper.OnCoinAmountShowFinished -= OnCoinAmountShowFinished;
        m_coinInformationAnimationHelper.OnShowExtraCoinsAndLostboxFinished -= OnShowExtraCoinsAndLostboxFinished;
        m_deliveryCompleteAnimationHelper.OnDeliveryCompleteFinished -= OnDeliveryCompleteFinished;
        m_stackAnimationHelper.OnSpawnPackage -= OnSpawnPackage;
    }
    #endregion

    #region Public Functions

    public void Populate(DeliverySuccessUIDataItem a_deliverySuccessItem, bool a_isPlayOpeningAnimation)
    {
        m_deliverySuccessUIItemData = a_deliverySuccessItem;

        m_currentPackageIndex = 0;

        // Populate Background //
        m_backgroundImage.sprite = a_deliverySuccessItem.IsSpecialPackageStack
        ? m_deliverysuccessSpriteData.DeliverySpecialBackground
        : m_deliverysuccessSpriteData.DeliveryDefaultBackground;

        // Populate Texts
        m_stackDisplay.PopulateStack(a_deliverySuccessItem.Stack);
        // Only set when the animation plays. Otherwise these texts keep their previous values, and
        // the tip later counts up from 0 in TriggerPackageAnimation.
        if (a_isPlayOpeningAnimation)
            m_coinsEarnedText.text = a_deliverySuccessItem.CoinsEarnedMinusTip.ToString();
        if (a_isPlayOpeningAnimation)
            m_tipAmountText.text = "" + 0;
        m_extraCoins.SetActive(a_deliverySuccessItem.IsExtraCoinsActive);
        m_lostBoxFound.SetActive(a_deliverySuccessItem.IsLostPackageFound);

        // Populate Upgrade Progress Display
        m_upgradeProgressDisplay.PopulateItems(a_deliverySuccessItem.TokenCostPerType, a_deliverySuccessItem.TokensOwned);
        m_upgradeProgressDisplay.SetUpGoldBarText(a_deliverySuccessItem.GoldCost);
        // Without the animation nothing else fills the bar, so it is forced straight to the full
        // GoldOwned.
        if (!a_isPlayOpeningAnimation)
        {
            m_upgradeProgressDisplay.ForceGoldBarFill(a_deliverySuccessItem.GoldOwned, a_deliverySuccessItem.GoldCost);
        }

        // Populate Character Image
        m_characterImage.sprite = a_deliverySuccessItem.CharacterSprite;

        m_isUpgradeReady = a_deliverySuccessItem.IsUpgradeReady;
        m_isSpecialPackageDelivered = a_deliverySuccessItem.IsSpecialPackageDelivered && a_isPlayOpeningAnimation;
        m_showFreeLootBox = a_deliverySuccessItem.IsFreeLootBoxReady;

        // Restores the coin particles to full size, because OnLootPressed shrinks them to zero.
        foreach (GameObject particle in m_coinParticles)
        {
            particle.transform.localScale = new Vector3(1,1,1);
        }

        // Every package value label shows the same per-package CoinTip.
        SetPackagesValue();

        // Without the opening animation a result button is shown at once; otherwise it waits for
        // the banner callback.
        HideButtons();
        if (!a_isPlayOpeningAnimation)
            OnDeliveryCompleteFinished();
    }

    private void SetPackagesValue()
    {
        m_packagesValueAmount.ForEach(packageValue => packageValue.text = m_deliverySuccessUIItemData.CoinTip.ToString());
    }
    #endregion

    #region Button Listeners

    /// <summary>
    /// Does nothing unless LootPressed has subscribers. The upgrades button appears without an
    /// animator trigger, while the home button plays the home reveal trigger.
    /// </summary>
    public void OnLootPressed()
    {
        if (LootPressed != null)
        {
            HideButtons();
            LootPressed();

            foreach (GameObject particle in m_coinParticles)
            {
                particle.transform.localScale = new Vector3(0,0,0);
            }

            if (m_deliverySuccessUIItemData.IsUpgradeReady)
            {
                m_upgradesButton.SetActive(true);
            }
            else
            {
                m_homeButton.SetActive(true);
                m_buttonAnimator.SetTrigger(m_showHomeAnimation);
            }
        }
    }

    public void OnHomePressed()
    {
        if (HomePressed != null)
        {
            HomePressed();
        }
    }

    public void OnUpgradePressed()
    {
        if (UpgradePressed != null)
        {
            UpgradePressed(m_upgradeProgressDisplay.UpgradeUIDataItem);
        }
    }

    public void OnFreeBoxPressed()
    {
        if (FreeBoxPressed != null)
        {
            FreeBoxPressed();
        }
    }

    public void OnSkipButtonPressed()
    {
        HomePressed();
    }
    #endregion

    #region Event Callbacks

    /// <summary>
    /// Plays the given trigger on the current package's animator, then advances the index. Only the
    /// first PackagesDeliveredAmount calls add tip. For example, with CoinTip 5,
    /// PackagesDeliveredAmount 2 and GoldOwnedMinusTip 100, the first call shows tip 5 and bar 105,
    /// the second shows tip 10 and bar 110, and the third changes neither.
    /// </summary>
    public void TriggerPackageAnimation(int a_animationTrigger)
    {
        m_stackAnimationHelper.ShowPackageAnimation(a_animationTrigger, m_currentPackageIndex++);

        if(m_currentPackageIndex <= m_deliverySuccessUIItemData.PackagesDeliveredAmount)
        {
            m_coinInformationAnimationHelper.PlayIncreaseTipAnimation();
            m_tipAmountText.text = "" + m_deliverySuccessUIItemData.CoinTip * m_currentPackageIndex;
            m_upgradeProgressDisplay.PopulateGoldBar((m_deliverySuccessUIItemData.GoldOwnedMinusTip
                + m_deliverySuccessUIItemData.CoinTip * m_currentPackageIndex),
                m_deliverySuccessUIItemData.GoldCost, true, null);
        }
    }

    /// <summary>
    /// Called by the intro animation's event, and starts the coin section of the chain.
    /// </summary>
    public void MechAnimEvent_OnIntroAnimationFinished()
    {
        m_coinInformationAnimationHelper.ShowCoinAmountAnimation();
    }

    /// <summary>
    /// Reads m_deliverySuccessUIItemData, so it must run after Populate. The bar starts below the
    /// tip when the opening animation will add it back package by package.
    /// </summary>
    public void SetItems(UpgradeUIDataItem a_upgradeUIDataItem, bool isPlayOpeningAnimation)
    {
        m_upgradeProgressDisplay.UpgradeUIDataItem = a_upgradeUIDataItem;
        m_upgradeProgressDisplay.PopulateItems(a_upgradeUIDataItem.TokenCostPerType, a_upgradeUIDataItem.TokensOwned);
        m_upgradeProgressDisplay.PopulateGoldBar(isPlayOpeningAnimation ?
            m_deliverySuccessUIItemData.GoldOwnedMinusTip : m_deliverySuccessUIItemData.GoldOwned, a_upgradeUIDataItem.GoldCost, true, null);
    }

    private void OnShowExtraCoinsAndLostboxFinished()
    {
        m_deliveryCompleteAnimationHelper.ShowDeliveryCompleteAnimation();
    }

    private void OnShowDeliveryCompleteFinished()
    {
        m_deliveryCompleteAnimationHelper.ShowDeliveryCompleteAnimation();
    }

    /// <summary>
    /// Shows exactly one button, in priority order: special package, upgrade, free box, then home.
    /// Home is the only one that uses the home trigger.
    /// </summary>
    private void OnDeliveryCompleteFinished()
    {
        if (m_isSpecialPackageDelivered)
        {
            m_specialPackageDeliveryButton.SetActive(true);
            m_buttonAnimator.SetTrigger(m_showSpecialButtonAnimation);

        } else if (m_isUpgradeReady)
        {
            m_upgradesButton.SetActive(true);
            m_buttonAnimator.SetTrigger(m_showSpecialButtonAnimation);
        }
        else if (m_showFreeLootBox)
        {
            m_freeBoxButton.SetActive(true);
            m_buttonAnimator.SetTrigger(m_showSpecialButtonAnimation);
        }
        else
        {
            m_homeButton.SetActive(true);
            m_buttonAnimator.SetTrigger(m_showHomeAnimation);
        }
    }

    private void HideButtons()
    {
        m_homeButton.SetActive(false);
        m_upgradesButton.SetActive(false);
        m_specialPackageDeliveryButton.SetActive(false);
        m_freeBoxButton.SetActive(false);
    }
    #endregion

    #region Animate Callbackss

    /// <summary>
    /// The bar fills to the amount before tips. Its completion callback starts the package stack
    /// animation.
    /// </summary>
    private void OnCoinAmountShowFinished()
    {
        m_upgradeProgressDisplay.PopulateGoldBar(m_deliverySuccessUIItemData.GoldOwnedMinusTip, m_deliverySuccessUIItemData.GoldCost, true, OnGoldBarFinishedAnimating);
    }

    private void OnGoldBarFinishedAnimating()
    {
        m_stackAnimationHelper.StartStackAnimation();
    }

    /// <summary>
    /// With no SpawnPackage subscriber nothing is sent and the index stays where it is.
    /// </summary>
    private void OnSpawnPackage(int[] a_animationTriggers)
    {
        // For example, with 3 packages the stack finishes on the spawn event that follows the
        // third TriggerPackageAnimation call, when the index has reached 3.
        if (m_currentPackageIndex >= m_deliverySuccessUIItemData.Stack.Packages.Count)
        {
            OnFinishedStackAnimation();
        }
        else
        {
            if(SpawnPackage != null)
            {
                StackPackageContainer stackPackageContainer = new StackPackageContainer(
                a_animationTriggers,
                m_currentPackageIndex,
                m_deliverySuccessUIItemData.Stack.Packages.Count,
                m_deliverySuccessUIItemData.PackagesDeliveredAmount,
                m_stackDisplay,
                m_deliverySuccessUIItemData.Stack.Packages);

                SpawnPackage(stackPackageContainer);
            }
        }
    }

    /// <summary>
    /// Stopping the stack loop comes first. One of four coin-information animations is then chosen
    /// from the extra-coins and lost-box flags.
    /// </summary>
    private void OnFinishedStackAnimation()
    {
        m_stackAnimationHelper.StopStackAnimation();
        
        if(CheckIfExtraCoinsEmabled() && !CheckIfLostBoxEmabled())
        {
            m_coinInformationAnimationHelper.ShowExtraCoinsAnimation();
        }
        else
        if (CheckIfLostBoxEmabled() && !CheckIfExtraCoinsEmabled())
        {
            m_coinInformationAnimationHelper.ShowLostBoxAnimation();
        }
        else
        if(CheckIfLostBoxEmabled() && CheckIfExtraCoinsEmabled())
        {
            m_coinInformationAnimationHelper.ShowExtraCoinsLostBoxAnimation();
        }
        else
        if(!CheckIfLostBoxEmabled() && !CheckIfExtraCoinsEmabled())
        {
            m_coinInformationAnimationHelper.ShowNothingAnimation();
        }
    }

    /// <summary>
    /// Both checks return the data item's flags unchanged.
    /// </summary>
    private bool CheckIfExtraCoinsEmabled()
    {
        if(m_deliverySuccessUIItemData.IsExtraCoinsActive)
        {
            return true;
        }
        return false;
    }

    private bool CheckIfLostBoxEmabled()
    {
        if (m_deliverySuccessUIItemData.IsLostPackageFound)
        {
            return true;
        }
        return false;
    }
    #endregion
}
