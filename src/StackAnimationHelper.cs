/*
 * Animates the delivered package stack. StartStackAnimation triggers the stack animator, whose
 * clip calls MechAnimEvent_OnSpawnPackage for each step. That method raises OnSpawnPackage with
 * the three package trigger hashes, and ShowPackageAnimation plays the chosen hash on one
 * package's animator. StopStackAnimation clears the continue bool. OnDisable rebinds every
 * animator.
 */
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class StackAnimationHelper : MonoBehaviour
{
    #region Serialize Fields

    [SerializeField]
    private List<Animator> m_packageAnimators;

    [SerializeField]
    private Animator m_stackAnimator;

    [SerializeField]
    private List<TextMeshProUGUI> m_packagesTips;
    #endregion

    #region Fields
    public event Action<int[]> OnSpawnPackage;

    private readonly int m_deliveredPackageTrigger = Animator.StringToHash("Delivered Package");
    private readonly int m_undeliveredPackageTrigger = Animator.StringToHash("Undelivered Package");
    private readonly int m_specialPackageTrigger = Animator.StringToHash("Special Package");
    private readonly int m_displayPackageTrigger = Animator.StringToHash("Display Package");
    /// <summary>
    /// Nothing in this class sets this bool to true; it is only cleared here.
    /// </summary>
    private readonly int m_continueShowingPackagesBool = Animator.StringToHash("Continue Showing Packages");
    #endregion

    #region MonoFunctions

    private void OnDisable()
    {
        foreach (Animator animator in m_packageAnimators)
        {
            animator.Rebind();
        }
        // The continue flag is cleared before the stack animator is rebound.
        m_stackAnimator.SetBool(m_continueShowingPackagesBool, false);
        m_stackAnimator.Rebind();
    }
    #endregion

    #region Public Functions

    public void StartStackAnimation()
    {
       m_stackAnimator.SetTrigger(m_displayPackageTrigger);
    }

    public void StopStackAnimation()
    {
        m_stackAnimator.SetBool(m_continueShowingPackagesBool, false);
    }

    public void MechAnimEvent_OnSpawnPackage()
    {
        // The order is fixed as undelivered, delivered, special, and receivers pick by index in
        // this order.
        int[] animations = new int[3]{ m_undeliveredPackageTrigger,
            m_deliveredPackageTrigger, m_specialPackageTrigger};

        if(OnSpawnPackage != null)
        {
            OnSpawnPackage(animations);
        }
    }

    public void ShowPackageAnimation(int a_animationTrigger, int a_currentPackage)
    {
        // a_currentPackage must be a valid index into m_packageAnimators; otherwise the list
        // indexer throws ArgumentOutOfRangeException.
        m_packageAnimators[a_currentPackage].SetTrigger(a_animationTrigger);
    }
    #endregion
}
