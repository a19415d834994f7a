/*
 * Plays the delivery-complete banner on its own animator. It reports the end of the banner through
 * OnDeliveryCompleteFinished, which an animation event raises by calling
 * MechAnimEvent_OnDeliveryCompleteFinished. OnDisable rebinds the animator to reset it.
 */
using System;
using UnityEngine;

public class DeliveryCompleteAnimationHelper : MonoBehaviour
{
    #region Serialize Fields

    [SerializeField]
    private Animator m_deliveryCompleteAnimator;
    #endregion

    #region Fields
    public event Action OnDeliveryCompleteFinished;

    private readonly int m_showDeliveryCompleteTrigger = Animator.StringToHash("Show Delivery Complete");
    #endregion

    #region MonoFunctions

    private void OnDisable()
    {
        m_deliveryCompleteAnimator.Rebind();
    }
    #endregion

    #region Public Functions

    public void ShowDeliveryCompleteAnimation()
    {
        m_deliveryCompleteAnimator.SetTrigger(m_showDeliveryCompleteTrigger);
    }

    /// <summary>
    /// DeliverySuccessPanel listens here to choose which result button to reveal.
    /// </summary>
    public void MechAnimEvent_OnDeliveryCompleteFinished()
    {
        if (OnDeliveryCompleteFinished != null)
        {
            OnDeliveryCompleteFinished();
        }
    }

    #endregion
}
