/*
 * Plays an outro animation each time the panel becomes active and announces when it ends. Enabling
 * fires the trigger, and disabling rebinds the animator so the next enable starts again from its
 * default state. PauseResumeAnimation flips the animator on and off, and the animation event
 * method raises OnOutroAnimationFinished.
 */
using System;
using UnityEngine;

public class OutroAnimationPanel : MonoBehaviour
{
    [SerializeField]
    private Animator m_outroAnimator;

    /// <summary>
    /// Hashed once per instance, so the trigger call avoids a string lookup.
    /// </summary>
    private readonly int m_startOutroAnimation = Animator.StringToHash("Start Outro Animation");
    
    public event Action OnOutroAnimationFinished;

    private void OnEnable()
    {
        m_outroAnimator.SetTrigger(m_startOutroAnimation);
    }

    private void OnDisable()
    {
        m_outroAnimator.Rebind();
    }

    public void PauseResumeAnimation()
    {
        // Turning the component off freezes the animation at its current frame, and the next call
        // resumes it.
        m_outroAnimator.enabled = !m_outroAnimator.enabled;
    }

    // Mech Animation Event, do not change signature
    public void MechAnimEvent_OnOutroAnimationFinished()
    {
        if (OnOutroAnimationFinished != null)
        {
            OnOutroAnimationFinished();
        }
    }
}
