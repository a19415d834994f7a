/*
 * Drives one booster button on the HUD. It shows exactly one of three state objects (ready,
 * pressed or finished) and drains a radial fill from full to empty over the booster's duration. A
 * caller sets the type, icon and duration, then stores a start time when the booster begins.
 * AnimateFill must then be called repeatedly; it compares Time.time with that start and switches
 * to the finished state once the fill runs out. Pause time is absorbed by moving the stored start
 * time later.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BoosterHUDButton : MonoBehaviour
{
    [SerializeField] private Image m_circleFill;
    [SerializeField] private List<Image> m_icons;
    [SerializeField] private Button m_button;

    [SerializeField] private GameObject m_ready;
    [SerializeField] private GameObject m_pressed;
    [SerializeField] private GameObject m_finished;

    private float m_fillDuration;
    private float m_timeStartedFill;
    /// <summary>
    /// True only in the pressed state. AnimateFill switches to finished only while it is set, and
    /// that switch clears it, so the finish happens once.
    /// </summary>
    private bool m_isFillAnimationActive;

    public BoosterType BoosterType { get; private set; }

    private enum ButtonStates
    {
        READY,
        PRESSED,
        FINISHED
    }

    public void SetType(BoosterType a_type)
    {
        BoosterType = a_type;
    }

    public void SetIcon(Sprite a_sprite)
    {
        foreach (Image image in m_icons)
        {
            image.sprite = a_sprite;
        }
    }

    public void SetButtonEnabled(bool a_isEnabled)
    {
        if (a_isEnabled)
        {
            SetState(ButtonStates.READY);
        }
        else
        {
            SetState(ButtonStates.PRESSED);
        }
    }

    public void SetFillDuration(float a_value)
    {
        m_fillDuration = a_value;
        // Clears the fill so a newly configured button shows empty until its timer starts.
        m_circleFill.fillAmount = 0.0f;
    }

    public void SetFillAnimationActive(float a_startTime)
    {
        m_timeStartedFill = a_startTime;
    }

    public void SetTimerPauseDelta(float a_pauseTimeDelta)
    {
        // Moving the start later by the paused seconds keeps the ratio unchanged: with a 10 s
        // duration and a ratio of 0.6, a 3 s pause shifts the start by 3 s and the ratio is still
        // 0.6 on resume.
        m_timeStartedFill += a_pauseTimeDelta;
    }

    public void AnimateFill()
    {
        float ratio = GetTimerRatio();
        // At zero or below, the fill keeps its last written value and only the state can change.
        if (ratio > 0)
        {
            m_circleFill.fillAmount = ratio;
        }
        else if (m_isFillAnimationActive)
        {
            SetState(ButtonStates.FINISHED);
        }
    }

    private float GetTimerRatio()
    {
        float timeDiff = Time.time - m_timeStartedFill;
        // Example: duration 10, start 100 and Time.time 104 give 1 - 4/10 = 0.6. At 110 the ratio
        // is 0, and after that it is negative.
        return 1 - timeDiff / m_fillDuration;
    }

    private void SetState(ButtonStates a_buttonState)
    {
        switch (a_buttonState)
        {
            case ButtonStates.READY:
                m_isFillAnimationActive = false;
                m_ready.SetActive(true);
                m_pressed.SetActive(false);
                m_finished.SetActive(false);
                break;
            case ButtonStates.PRESSED:
                m_isFillAnimationActive = true;
                m_ready.SetActive(false);
                m_pressed.SetActive(true);
                m_finished.SetActive(false);
                break;
            case ButtonStates.FINISHED:
                m_isFillAnimationActive = false;
                m_ready.SetActive(false);
                m_pressed.SetActive(false);
                m_finished.SetActive(true);
                break;
        }
    }
}
