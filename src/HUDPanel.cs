/*
 * In-race HUD that shows the speed needle, run timer, distance counter and dropped-package marker,
 * and forwards pedal, pause and booster presses as events. It owns a list of BoosterHUDButton
 * components. It fills them from the equipped boosters, starts them by booster type, shifts them
 * for pause time and animates them on each call to AnimateHudBoosterButtons. Showing and hiding
 * the HUD run through triggers on an Animator. Animation events then call back in to raise
 * HideHUDFinished and DeliveredBannerFinished.
 */
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class HUDPanel : MonoBehaviour
{
    [SerializeField] private Image m_needle;
    [SerializeField] private TextMeshProUGUI m_runTimerText;
    [SerializeField] private TextMeshProUGUI m_distanceText;
    [SerializeField] private GameObject m_distanceCounter;
    [SerializeField] private CountdownText m_countdownText;
    [SerializeField] private Image m_droppedPackage;
    [SerializeField] private GameObject m_runTimer;
    [SerializeField] private GameObject m_pauseGameObject;
    [SerializeField] private GameObject m_countDown;
    [SerializeField] private Button m_pauseButton;

    [SerializeField] private GameObject m_boosterButtonContainer;
    [SerializeField] private List<BoosterHUDButton> m_boosterHUDButtons;

    [SerializeField] private Animator m_hudAnimator;
    [SerializeField] private Animator m_clockAnimator;

    [SerializeField] private GameObject m_deliveredBanner;
    [SerializeField] private GameObject m_blockUIInteraction;
    [SerializeField] private Animator m_runTimerAnimator;

    /// <summary>
    /// Trigger and state names are hashed once, so each SetTrigger call or state check avoids a
    /// string lookup.
    /// </summary>
    private readonly int m_hideHUDTrigger = Animator.StringToHash("Hide HUD");
    private readonly int m_showHUDTrigger = Animator.StringToHash("Show HUD");
    private readonly int m_HUDPanelOutState = Animator.StringToHash("HUD Panel Out");
    private readonly int m_timeRunningOutTrigger = Animator.StringToHash("Time Running Out");
    private readonly int m_timeOutTrigger = Animator.StringToHash("Time Out");
    private readonly int m_distanceOutTrigger = Animator.StringToHash("Out");

    #region Events

    public event Action GasPressed;
    public event Action BrakePressed;
    public event Action GasRelease;
    public event Action BrakeRelease;
    public event Action PausePressed;
    public event Action<int> BoosterButtonPressed;
    public event Action HideHUDFinished;
    public event Action DeliveredBannerFinished;

    #endregion

    #region Properties

    public List<BoosterHUDButton> BoosterHUDButtons { get { return m_boosterHUDButtons; } }

    #endregion

    private void OnDisable()
    {
        // Rebind returns both animators to their default state, so re-enabling the panel starts
        // them fresh instead of mid-animation.
        m_runTimerAnimator.Rebind();
        m_hudAnimator.Rebind();
    }

    #region Animations 

    public void PlayHideHUDAnimation()
    {
        Debug.Log("HUDPanel::PlayHideHUDAnimation");
        // An Animator trigger stays set until a transition consumes it. Clearing both first stops
        // an earlier show or hide from firing after this one.
        m_hudAnimator.ResetTrigger(m_hideHUDTrigger);
        m_hudAnimator.ResetTrigger(m_showHUDTrigger);
        m_hudAnimator.SetTrigger(m_hideHUDTrigger);
        // The distance counter plays its own exit alongside the HUD hide.
        TriggerDistanceOut();
    }

    public void PlayShowHUDAnimation()
    {
        Debug.Log("HUDPanel::PlayShowHUDAnimation");
        m_hudAnimator.ResetTrigger(m_showHUDTrigger);
        m_hudAnimator.ResetTrigger(m_hideHUDTrigger);
        m_hudAnimator.SetTrigger(m_showHUDTrigger);
    }

    #endregion

    #region HUD Panel Options

    public void SetBlockUIInteraction(bool a_state)
    {
        m_blockUIInteraction.SetActive(a_state);
    }

    public void SetBoosterButtons(List<BoosterUIDataItem> a_equippedBoosters)
    {
        // Every button is hidden first, so any slots beyond the new list stay hidden.
        HideBoosterButtons();

        // A null list leaves all buttons hidden.
        if (a_equippedBoosters == null)
        {
            return;
        }

        // Boosters fill the buttons by index, so the list may hold no more items than
        // m_boosterHUDButtons. Each button is reset to ready and its fill cleared to zero before
        // use.
        for (int i = 0; i < a_equippedBoosters.Count; i++)
        {
            m_boosterHUDButtons[i].SetType(a_equippedBoosters[i].Type);
            m_boosterHUDButtons[i].SetButtonEnabled(true);
            m_boosterHUDButtons[i].gameObject.SetActive(true);
            m_boosterHUDButtons[i].SetIcon(a_equippedBoosters[i].Sprite);
            m_boosterHUDButtons[i].SetFillDuration(a_equippedBoosters[i].Duration);
        }
    }

    public void ActivateBoosterFill(float startTime, BoosterType boosterType)
    {
        foreach (BoosterHUDButton button in m_boosterHUDButtons)
        {
            // Only buttons that are shown and match the type start. If two equipped boosters share
            // a type, both start together.
            if (button.gameObject.activeSelf && button.BoosterType == boosterType)
            {
                button.SetFillAnimationActive(startTime);
            }
        }
    }

    public void SetDistance(int a_distance)
    {
        m_distanceText.text = a_distance.ToString();
    }

    public void ToggleDistance(bool a_isVisible)
    {
        m_distanceCounter.SetActive(a_isVisible);
    }

    public void TogglePedalsOnly(bool a_isVisible)
    {
        // Passing true hides the run timer, countdown, booster buttons and distance counter;
        // passing false shows them again. The pause object is left as it is.
        m_runTimer.SetActive(!a_isVisible);
        m_countDown.SetActive(!a_isVisible);
        m_boosterButtonContainer.SetActive(!a_isVisible);
        m_distanceCounter.SetActive(!a_isVisible);
    }

    public void TogglePause(bool a_isVisible)
    {
        m_pauseGameObject.SetActive(a_isVisible);
    }

    public void SetPauseTimeDelta(float a_pauseTimeDelta)
    {
        foreach (BoosterHUDButton button in m_boosterHUDButtons)
        {
            // Applied to every button, hidden or not, so each stored start time moves later by the
            // paused time.
            button.SetTimerPauseDelta(a_pauseTimeDelta);
        }
    }

    public void AnimateHudBoosterButtons()
    {
        foreach (BoosterHUDButton button in m_boosterHUDButtons)
        {
            // Buttons advance their fill only through this call, so it must run repeatedly while
            // boosters are active.
            button.AnimateFill();
        }
    }

    public void ToggleDroppedPackage(bool a_isVisible)
    {
        m_droppedPackage.gameObject.SetActive(a_isVisible);
    }

    public GameObject GetDroppedPackage()
    {
        return m_droppedPackage.gameObject;
    }

    public CountdownText GetCountdownText()
    {
        return m_countdownText;
    }

    public void SetRunTime(string a_formattedTime)
    {
        m_runTimerText.text = a_formattedTime;
    }

    public void TriggerTimeRunningOut()
    {
        m_clockAnimator.SetTrigger(m_timeRunningOutTrigger);
    }

    public void TriggerTimeOut()
    {
        m_clockAnimator.SetTrigger(m_timeOutTrigger);
    }

    public void TriggerDistanceOut()
    {
        // Expects an Animator on the distance counter object; it is looked up again on every call.
        m_distanceCounter.GetComponent<Animator>().SetTrigger(m_distanceOutTrigger);
    }

    public void SetNeedleRotation(Vector3 rotationEuler)
    {
        // Sets an absolute rotation from Euler angles, replacing the current rotation instead of
        // adding to it.
        m_needle.transform.rotation = Quaternion.Euler(rotationEuler);
    }

    #endregion

    #region UI Events

    public void Gas()
    {
        if (GasPressed != null)
        {
            GasPressed();
        }
    }

    public void Brake()
    {
        if (BrakePressed != null)
        {
            BrakePressed();
        }
    }

    public void ReleaseGas()
    {
        if (GasRelease != null)
        {
            GasRelease();
        }
    }

    public void ReleaseBrake()
    {
        if (BrakeRelease != null)
        {
            BrakeRelease();
        }
    }

    public void OnPause()
    {
        if (PausePressed != null)
        {
            PausePressed();
        }
    }

    public void OnBooster1()
    {
        if (BoosterButtonPressed != null)
        {
            // The button switches to pressed before the event is raised, so its fill can finish
            // once a listener starts it with ActivateBoosterFill. The index passed matches the
            // button's position in m_boosterHUDButtons. With no subscriber, the press has no
            // effect, not even on the button.
            m_boosterHUDButtons[0].SetButtonEnabled(false);
            BoosterButtonPressed(0);
        }
    }

    public void OnBooster2()
    {
        if (BoosterButtonPressed != null)
        {
            m_boosterHUDButtons[1].SetButtonEnabled(false);
            BoosterButtonPressed(1);
        }
    }

    public void OnBooster3()
    {
        if (BoosterButtonPressed != null)
        {
            m_boosterHUDButtons[2].SetButtonEnabled(false);
            BoosterButtonPressed(2);
        }
    }

    #endregion

    #region Mechanim Animation Events

    public void MechAnimEvent_OnHideHUDFinished()
    {
        //Only allow the event to be fired if the Animator Current State is the Hide HUD State
        //Mainly used because Animation Events are also used when changing between states
        if(m_hudAnimator.GetCurrentAnimatorStateInfo(0).shortNameHash != m_HUDPanelOutState)
        {
            return;
        }

        if(HideHUDFinished != null)
        {
            HideHUDFinished();
        }
    }

    public void HideBoosterButtons()
    {
        foreach (BoosterHUDButton button in m_boosterHUDButtons)
        {
            // Each button is put into the pressed state first and then deactivated.
            button.SetButtonEnabled(false);
            button.gameObject.SetActive(false);
        }
    }

    public void SetDeliveredBannerActive(bool a_isActive)
    {
        m_deliveredBanner.SetActive(a_isActive);
    }

    public void OnDeliveredBannerFinishedEvent()
    {
        if(DeliveredBannerFinished != null)
        {
            DeliveredBannerFinished();
        }
    }

    #endregion

    #region UI Methods

    public void CanPause(bool a_canPause)
    {
        // Only changes whether the button can be pressed; it stays visible either way.
        m_pauseButton.interactable = a_canPause;
    }

    #endregion
}
