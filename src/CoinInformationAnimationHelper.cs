/*
 * Wraps the coin information animator. The Show methods and PlayIncreaseTipAnimation set triggers
 * by hash. The MechAnimEvent_ methods, called from animation events, re-raise those moments as C#
 * events for subscribers such as DeliverySuccessPanel. OnDisable rebinds the animator so every
 * showing starts from the entry state.
 */
using System;
using UnityEngine;

public class CoinInformationAnimationHelper : MonoBehaviour
{
    #region Serialize Fields

    [SerializeField]
    private Animator m_coinInformationAnimator;
    #endregion

    #region Fields
    public event Action OnCoinAmountShowFinished;
    public event Action OnUpdateCoinsEarnedWithTipAmount;
    public event Action OnMoveTipIntoCoinsEarnedFinished;
    public event Action OnShowExtraCoinsAndLostboxFinished;

    /// <summary>
    /// Hashes must match the controller's trigger names exactly, spaces included.
    /// </summary>
    private readonly int m_showCoinAmountTrigger = Animator.StringToHash("Show Coin And Tip Amount");
    private readonly int m_increaseTipAmountTrigger = Animator.StringToHash("Increase Tip Amount");
    private readonly int m_moveTipIntoCoinsEarnedTrigger = Animator.StringToHash("Move Tip Into Coins Earned");
    private readonly int m_showExtraCoinsTrigger = Animator.StringToHash("Show Extra Coins");
    private readonly int m_showLostBoxTrigger = Animator.StringToHash("Show Lost Box");
    private readonly int m_showExtraCoinsAndLostBoxTrigger = Animator.StringToHash("Show Extra Coins And Lost Box");
    private readonly int m_showNothingTrigger = Animator.StringToHash("Show Nothing");
    #endregion

    #region MonoFunctions

    private void OnDisable()
    {
        m_coinInformationAnimator.Rebind();
    }
    #endregion

    #region Public Functions

    public void ShowCoinAmountAnimation()
    {
        m_coinInformationAnimator.SetTrigger(m_showCoinAmountTrigger);
    }

    public void ShowExtraCoinsAnimation()
    {
        m_coinInformationAnimator.SetTrigger(m_showExtraCoinsTrigger);
    }
    public void ShowLostBoxAnimation()
    {
        m_coinInformationAnimator.SetTrigger(m_showLostBoxTrigger);
    }

    public void ShowNothingAnimation()
    {
        m_coinInformationAnimator.SetTrigger(m_showNothingTrigger);
    }

    /// <summary>
    /// Used when both extra coins and a lost box apply; the single-case methods cover one of the
    /// two, or neither.
    /// </summary>
    public void ShowExtraCoinsLostBoxAnimation()
    {
        m_coinInformationAnimator.SetTrigger(m_showExtraCoinsAndLostBoxTrigger);
    }

    /// <summary>
    /// Each MechAnimEvent_ handler does nothing when no subscriber is attached.
    /// </summary>
    public void MechAnimEvent_OnCoinAmountShowFinished()
    {
        if (OnCoinAmountShowFinished != null)
        {
            OnCoinAmountShowFinished();
        }
    }

    public void MechAnimEvent_OnUpdateCoinsEarnedWithTipAmount()
    {
        if (OnUpdateCoinsEarnedWithTipAmount != null)
        {
            OnUpdateCoinsEarnedWithTipAmount();
        }
    }

    public void MechAnimEvent_OnShowExtraCoinsAndLostboxFinished()
    {
        if(OnShowExtraCoinsAndLostboxFinished != null)
        {
            OnShowExtraCoinsAndLostboxFinished();
        }
    }

    /// <summary>
    /// DeliverySuccessPanel plays this once for each delivered package, in step with the tip text
    /// count-up.
    /// </summary>
    public void PlayIncreaseTipAnimation()
    {
        m_coinInformationAnimator.SetTrigger(m_increaseTipAmountTrigger);
    }
    #endregion
}
