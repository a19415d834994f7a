/*
 * Plays the intro animation each time the panel is enabled. An animation event on the intro
 * Animator calls MechAnimEvent_OnIntroAnimationFinished, which raises OnIntroAnimationFinished to
 * report the end.
 */
using System;
using TMPro;
using UnityEngine;

public class IntroAnimationPanel : MonoBehaviour
{
    [SerializeField] private Animator m_introAnimator;

    private readonly int m_startIntroAnimation = Animator.StringToHash("Start Intro Animation");

    #region Events

    public event Action OnIntroAnimationFinished;

    #endregion

    private void OnEnable()
    {
        m_introAnimator.SetTrigger(m_startIntroAnimation);
    }

    private void OnDisable()
    {
        // Resets the Animator so the next enable starts the intro from its default state.
        m_introAnimator.Rebind();
    }

    #region Public methods

    public void PauseResumeAnimation()
    {
        // Disabling the Animator holds the pose where it stopped, and a second call resumes from
        // there.
        m_introAnimator.enabled = !m_introAnimator.enabled;
    }

    #endregion

    #region Animation Events

    public void MechAnimEvent_OnIntroAnimationFinished()
    {
        if(OnIntroAnimationFinished != null)
        {
            OnIntroAnimationFinished();
        }
    }

    #endregion
}
