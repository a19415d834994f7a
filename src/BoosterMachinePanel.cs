/*
 * Drives the booster machine screen. Populate fills the purchase buttons and booster icons from
 * two data lists. Button clicks and animation events are turned into C# events, so a listener
 * makes every decision. Purchase presses send the button type with the three press trigger hashes,
 * and the end of the unlock animation sends the three unlock trigger hashes. A listener can pass
 * any of these back through StartAnimatingBoosterMachine or StartAnimatingBoosterIcons. OnDisable
 * rebinds the animator, so the next enable starts from its default state.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class BoosterMachinePanel : MonoBehaviour
{
    #region Serialize Fields

    [SerializeField]
    private Animator m_boosterMachineAnimator;

    [SerializeField]
    private Button m_tokenButton;

    [SerializeField]
    private Button m_adButton;

    [SerializeField]
    private Button m_gemButton;

    [SerializeField]
    private Button m_goButton;

    [SerializeField]
    private Image m_unlockedPowerUpIcon;

    /// <summary>
    /// SetBoosterImageSprite reads this list by the same index as m_boostersImage, so it needs an
    /// entry for each image slot that gets data.
    /// </summary>
    [SerializeField]
    private List<GameObject> m_boosterIcons;

    [SerializeField]
    private List<Image> m_boostersImage;

    [SerializeField]
    private TextMeshProUGUI m_gemButtonText;

    [SerializeField]
    private TextMeshProUGUI m_tokenButtonText;

    [SerializeField]
    private RawImage m_blockUIInteraction;

    [SerializeField]
    private GameObject m_boosterMachineTitleText;
    #endregion

    #region Fields

    public event Action GoPressed;
    public event Action IdleAnimationStarted;
    /// <summary>
    /// Sends the pressed button type and all three press trigger hashes in the fixed order token,
    /// advert, gem.
    /// </summary>
    public event Action<BoosterMachineButtonType, int[]> PurchaseButtonPressed;
    /// <summary>
    /// Sends the unlock trigger hashes for boosters 1, 2 and 3, in that order.
    /// </summary>
    public event Action<int[]> BoosterUnlockFinished;
    public event Action<int> BoosterDeliveryStarted;

    /// <summary>
    /// Each hash is computed once per instance, and it only matches if the animator controller has
    /// a parameter with exactly this name.
    /// </summary>
    private readonly int m_booster1DeliveryTrigger = Animator.StringToHash("booster1_unlock");
    private readonly int m_booster2DeliveryTrigger = Animator.StringToHash("booster2_unlock");
    private readonly int m_booster3DeliveryTrigger = Animator.StringToHash("booster3_unlock");
    private readonly int m_tokenPressedTrigger = Animator.StringToHash("token_btn_press");
    private readonly int m_advertPressedTrigger = Animator.StringToHash("advert_btn_press");
    private readonly int m_gemPressedTrigger = Animator.StringToHash("gem_btn_press");
    #endregion

    #region Properties

    public Button TokenButton => m_tokenButton;
    public Button AdButton => m_adButton;
    public Button GemButton => m_gemButton;
    public Button GoButton => m_goButton;
    public List<GameObject> BoosterIcons => m_boosterIcons;
    public List<Image> BoostersImage => m_boostersImage;
    public Animator BoosterMachineAnimator => m_boosterMachineAnimator;
    public Image unlockedPowerUpIcon => m_unlockedPowerUpIcon;
    #endregion

    #region Mono Functions

    private void OnDisable()
    {
        // Resets the animator to its default state and parameters, so a panel shown again does not
        // resume a half-played animation.
        m_boosterMachineAnimator.Rebind();
    }
    #endregion

    #region Private Functions

    public void Populate(List<BoosterUIDataItem> a_boosterUIDataItems, List<BoosterButtonUIDataItem> a_boosterPurchaseButtonUIDatas, bool a_addBoosterTextState)
    {
        // Every image's GameObject is hidden first. SetBoosterImageSprite then activates
        // m_boosterIcons[i] only for the slots that receive a sprite.
        m_boostersImage.ForEach(boosterIcon => boosterIcon.gameObject.SetActive(false));

        SetBoosterButtonsData(a_boosterPurchaseButtonUIDatas);
        SetBoosterImageSprite(a_boosterUIDataItems);

        m_boosterMachineTitleText.SetActive(a_addBoosterTextState);
    }

    /// <summary>
    /// This method and StartAnimatingBoosterMachine do the same thing: each sets the given trigger
    /// hash on the single booster machine animator.
    /// </summary>
    public void StartAnimatingBoosterIcons(int a_boosterIconTrigger)
    {
        m_boosterMachineAnimator.SetTrigger(a_boosterIconTrigger);
    }

    public void StartAnimatingBoosterMachine(int a_boosterMachineTrigger)
    {
        m_boosterMachineAnimator.SetTrigger(a_boosterMachineTrigger);
    }

    private void SetBoosterButtonsData(List<BoosterButtonUIDataItem> a_boosterButtonUIData)
    {
        // A button type with no entry keeps its earlier interactable state and text. If a type
        // appears twice, the last entry wins. The advert button shows no amount.
        for (var i = 0; i < a_boosterButtonUIData.Count; i++)
        {
            if(a_boosterButtonUIData[i].ButtonType == BoosterMachineButtonType.Gem)
            {
                m_gemButton.interactable = a_boosterButtonUIData[i].IsEnabled;
                m_gemButtonText.text = a_boosterButtonUIData[i].Amount.ToString();
            }

            if(a_boosterButtonUIData[i].ButtonType == BoosterMachineButtonType.Token)
            {
                m_tokenButton.interactable = a_boosterButtonUIData[i].IsEnabled;
                m_tokenButtonText.text = a_boosterButtonUIData[i].Amount.ToString();
            }

            if(a_boosterButtonUIData[i].ButtonType == BoosterMachineButtonType.Advert)
            {
                m_adButton.interactable = a_boosterButtonUIData[i].IsEnabled;
            }
        }
    }

    /// <summary>
    /// The loop runs over the image slots, not the data, so data items past the slot count are
    /// ignored. For example, with 3 slots and 2 items, slots 0 and 1 get sprites and icons, and
    /// slot 2 is left as Populate hid it.
    /// </summary>
    private void SetBoosterImageSprite(List<BoosterUIDataItem> a_powerupUIDataItem)
    {
        for (int i = 0; i < m_boostersImage.Count; i++)
        {
            if(a_powerupUIDataItem.Count > i)
            {
                m_boostersImage[i].sprite = a_powerupUIDataItem[i].Sprite;
                m_boosterIcons[i].SetActive(true);
            }
        }
    }

    /// <summary>
    /// Called by an animation event at the end of the unlock clip. Nothing is sent when there are
    /// no subscribers.
    /// </summary>
    public void MechAnimEvent_OnBoosterUnlockFinished()
    {
        if (BoosterUnlockFinished != null)
        {
            BoosterUnlockFinished(new int[]
            {
                m_booster1DeliveryTrigger,
                m_booster2DeliveryTrigger,
                m_booster3DeliveryTrigger
            });
        }
    }

    /// <summary>
    /// The booster index comes from the animation event's int parameter and is passed on unchanged.
    /// </summary>
    public void MechAnimEvent_OnBoosterDeliveryStarted(int a_boosterIndex)
    {
        if (BoosterDeliveryStarted != null)
        {
            BoosterDeliveryStarted(a_boosterIndex);
        }
    }

    public void MechAnimEvent_OnBoosterIdleStarted()
    {
        if(IdleAnimationStarted != null)
        {
            IdleAnimationStarted();
        }
    }

    /// <summary>
    /// Shows the m_blockUIInteraction overlay object while a_state is true and hides it when false.
    /// </summary>
    public void SetBlockingState(bool a_state)
    {
        m_blockUIInteraction.gameObject.SetActive(a_state);
    }
    #endregion

    #region Button Listeners

    /// <summary>
    /// All three purchase handlers send the same trigger array and differ only in the button type,
    /// so the receiver picks the matching trigger itself.
    /// </summary>
    public void OnTokenPressed()
    {
        if(PurchaseButtonPressed != null)
        {
            PurchaseButtonPressed(BoosterMachineButtonType.Token, new int[]
            {
                m_tokenPressedTrigger,
                m_advertPressedTrigger,
                m_gemPressedTrigger
            });
        }
    }

    public void OnAdvertPressed()
    {
        if (PurchaseButtonPressed != null)
        {
            PurchaseButtonPressed(BoosterMachineButtonType.Advert, new int[]
            {
                m_tokenPressedTrigger,
                m_advertPressedTrigger,
                m_gemPressedTrigger
            });
        }
    }

    public void OnGemPressed()
    {
        if (PurchaseButtonPressed != null)
        {
            PurchaseButtonPressed(BoosterMachineButtonType.Gem, new int[]
            {
                m_tokenPressedTrigger,
                m_advertPressedTrigger,
                m_gemPressedTrigger
            });
        }
    }

    public void OnGoPressed()
    {
        if(GoPressed != null)
        {
            GoPressed();
        }
    }
    #endregion
}
