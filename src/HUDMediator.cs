/*
 * Runs the in-game HUD: it shows and hides the panel on messages, forwards pedal, pause and
 * booster presses as messages, and drives the rev needle and run timer each frame or tick.
 * ShowPanelHandler stores the timers, booster manager and engine sound handed to it and subscribes
 * to the timer events; HidePanelHandler detaches them. UI interaction stays blocked while the
 * countdown runs and is released when it completes. On a successful delivery the banner plays
 * first, then the hide animation, and its HideHUDFinished event finally deactivates the panel.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class HUDMediator : MonoBehaviour
{
    [SerializeField]
    private HUDPanel m_hudPanel;
    [SerializeField]
    private AudioPlayer m_audioPlayer;
    [SerializeField]
    private Camera m_uiCamera;

    private MessageService m_messageService;
    private EngineRpmSound m_engineRpmSound;
    private BoosterManager m_boosterManager;

    /// <summary>
    /// Both timers arrive through SHOW_HUD_PANEL and are null until then, which RemoveListeners
    /// checks for.
    /// </summary>
    private Timer m_runTimer;
    private Timer m_countdownTimer;

    private bool m_HUDActive;
    private bool m_needleActive;

    private List<BoosterUIDataItem> m_activeBoosters;

    /// <summary>
    /// Clip indices passed to m_audioPlayer: the five-second warning and the time-up sound.
    /// </summary>
    private const int c_timer5SecSound = 0;
    private const int c_timeFinishSound = 1;

    /// <summary>
    /// Smoothed rev value that drives the needle; it eases toward the engine reading at
    /// c_rpmLerpRate times deltaTime per frame.
    /// </summary>
    private float m_rpm;
    private const float c_rpmLerpRate = 5f;

    /// <summary>
    /// While true, Update skips the booster button animation. m_pauseTime records when the pause
    /// began so the panel can be told how long it lasted.
    /// </summary>
    private bool m_isPaused;
    private float m_pauseTime;

    private void Awake()
    {
        m_messageService = ServiceLocator.GetService<MessageService>();
        m_messageService.Subscribe("SHOW_HUD_PEDALS", ShowPedalsHandler);
        m_messageService.Subscribe("SHOW_HUD_BOOSTERS", ShowBoosterButtons);
        m_messageService.Subscribe("SHOW_HUD_PANEL", ShowPanelHandler);
        m_messageService.Subscribe("SHOW_PAUSE", ShowPauseHandler);
        m_messageService.Subscribe("HIDE_HUD_PANEL", HidePanelHandler);
        m_messageService.Subscribe("SHOW_HIDE_HUD_ANIMATION", OnShowHideHUDAnimation);
        m_messageService.Subscribe("SHOW_DROPPED_PACKAGE", ShowDroppedPackageHandler);
        m_messageService.Subscribe("UPDATE_DISTANCE", UpdateDistance);
        m_messageService.Subscribe("START_BOOSTER_BUTTON_FILL", BoosterButtonFillHandler);
        m_messageService.Subscribe("GAME_PAUSE_STATE", PauseHudButtons);
        m_messageService.Subscribe("ON_RESUME_PRESSED", ResumeHudButtons);
        m_messageService.Subscribe("REQUEST_HUD_PACKAGE_TARGET", RequestHUDPackageTarget);
    }

    private void OnDestroy()
    {
        m_messageService.Unsubscribe("SHOW_HUD_PEDALS", ShowPedalsHandler);
        m_messageService.Unsubscribe("SHOW_HUD_BOOSTERS", ShowBoosterButtons);
        m_messageService.Unsubscribe("SHOW_HUD_PANEL", ShowPanelHandler);
        m_messageService.Unsubscribe("SHOW_PAUSE", ShowPauseHandler);
        m_messageService.Unsubscribe("HIDE_HUD_PANEL", HidePanelHandler);
        m_messageService.Unsubscribe("SHOW_HIDE_HUD_ANIMATION", OnShowHideHUDAnimation);
        m_messageService.Unsubscribe("SHOW_DROPPED_PACKAGE", ShowDroppedPackageHandler);
        m_messageService.Unsubscribe("UPDATE_DISTANCE", UpdateDistance);
        m_messageService.Unsubscribe("START_BOOSTER_BUTTON_FILL", BoosterButtonFillHandler);
        m_messageService.Unsubscribe("GAME_PAUSE_STATE", PauseHudButtons);
        m_messageService.Unsubscribe("ON_RESUME_PRESSED", ResumeHudButtons);
        m_messageService.Unsubscribe("REQUEST_HUD_PACKAGE_TARGET", RequestHUDPackageTarget);
    }

    private void Start()
    {
        HidePanel();
    }

    private void OnEnable()
    {
        m_hudPanel.BrakePressed += OnBrakePressed;
        m_hudPanel.BrakeRelease += OnBrakeReleased;
        m_hudPanel.GasPressed += OnGasPressed;
        m_hudPanel.GasRelease += OnGasReleased;
        m_hudPanel.PausePressed += OnPausePressed;

        m_hudPanel.HideHUDFinished += HideHUDFinished;

        m_hudPanel.BoosterButtonPressed += OnBoosterButtonPressed;
        m_hudPanel.DeliveredBannerFinished += OnDeliveredBannerFinished;
    }

    private void OnDisable()
    {
        m_hudPanel.BrakePressed -= OnBrakePressed;
        m_hudPanel.BrakeRelease -= OnBrakeReleased;
        m_hudPanel.GasPressed -= OnGasPressed;
        m_hudPanel.GasRelease -= OnGasReleased;
        m_hudPanel.PausePressed -= OnPausePressed;

        m_hudPanel.HideHUDFinished -= HideHUDFinished;

        m_hudPanel.BoosterButtonPressed -= OnBoosterButtonPressed;
        m_hudPanel.DeliveredBannerFinished -= OnDeliveredBannerFinished;
    }

    private void OnGasPressed()
    {
        m_messageService.Send("ON_GAS_DOWN");
    }

    private void OnGasReleased()
    {
        m_messageService.Send("ON_GAS_UP");
    }

    private void OnBrakePressed()
    {
        m_messageService.Send("ON_BRAKE_DOWN");
    }

    private void OnBrakeReleased()
    {
        m_messageService.Send("ON_BRAKE_UP");
    }

    private void OnPausePressed()
    {
        m_messageService.Send("ON_HUD_PAUSE_PRESSED");
    }

    private void OnBoosterButtonPressed(int a_index)
    {
        // a_index must be a valid position in the list last set by SHOW_HUD_BOOSTERS, because the
        // button index maps straight to that list.
        BoosterUIDataItem g_booster = m_activeBoosters[a_index];
        m_messageService.Send("ON_LAUNCH_BOOSTER_PRESSED", g_booster.Type);
    }

    void Update()
    {
        if (m_needleActive)
        {
            UpdateNeedleRotation();
        }

        if(!m_isPaused)
        {
            m_hudPanel.AnimateHudBoosterButtons();
        }
    }

    private void UpdateNeedleRotation()
    {
        if (m_engineRpmSound == null)
        {
            return;
        }
        // Each frame moves m_rpm a fraction deltaTime * 5 of the way to the engine reading. At 50
        // fps that fraction is 0.1, so going from 0 toward 1 it reaches 0.1, then 0.19. The angle
        // is -180 times that value; for example, 0.5 gives -90 degrees about z.
        m_rpm = Mathf.Lerp(m_rpm, m_engineRpmSound.GetRPM(), Time.deltaTime * c_rpmLerpRate);
        Vector3 theWayVector = new Vector3(0, 0, -180 * m_rpm);
        m_hudPanel.SetNeedleRotation(theWayVector);
    }

    private void OnShowHideHUDAnimation(params object[] a_data)
    {
        // a_data[0] chooses the exit path. True shows the delivered banner, whose finish event
        // later plays the hide animation; false plays the hide animation right away. Pausing is
        // disabled in both cases.
        bool deliverySuccess = (bool)a_data[0];
        if (deliverySuccess)
        {
            OnDeliverySuccess();
        }
        else
        {
            m_hudPanel.PlayHideHUDAnimation();
        }

        m_hudPanel.CanPause(false);
    }

    private void OnDeliverySuccess()
    {
        // Stops both timer sounds so a warning or time-up clip does not keep playing over the
        // banner.
        m_audioPlayer.Stop(c_timer5SecSound);
        m_audioPlayer.Stop(c_timeFinishSound);
        m_hudPanel.SetDeliveredBannerActive(true);
    }

    private void UpdateRunTimer()
    {
        // The seconds are truncated to an int, so 5.9 shows and tests as 5. "{0:00}" pads to two
        // digits, giving "07" for 7 and "123" for 123. The warning and time-up actions run on
        // every call whose truncated value matches, so how often they fire depends on how often
        // the run timer ticks, plus the one call from ShowPanelHandler.
        TimeSpan timeSpan = TimeSpan.FromSeconds(m_runTimer.CurrentTimeSeconds);
        int totalSeconds = (int)timeSpan.TotalSeconds;
        string time = string.Format("{0:00}", totalSeconds);
        m_hudPanel.SetRunTime(time);

        if (totalSeconds == 5)
        {
            m_hudPanel.TriggerTimeRunningOut();
            m_audioPlayer.Play(c_timer5SecSound);
        }
        else if (totalSeconds == 0)
        {
            m_hudPanel.TriggerTimeOut();
            m_audioPlayer.Play(c_timeFinishSound);
        }
    }

    private void UpdateDistance(params object[] a_data)
    {
        int distance = (int)a_data[0];
        m_hudPanel.SetDistance(distance);
    }

    private void BoosterButtonFillHandler(params object[] a_data)
    {
        float boosterTime = (float)a_data[0];
        BoosterType type = (BoosterType)a_data[1];

        m_hudPanel.ActivateBoosterFill(boosterTime, type);       
    }

    private void ShowDroppedPackageHandler(params object[] a_data)
    {
        m_hudPanel.ToggleDroppedPackage(true);
    }

    private void ShowPedalsHandler(params object[] a_data)
    {
        // Only a_data[1] is read, as the engine sound for the needle; a_data[0] is ignored here.
        // This path shows the pedals-only layout with pause enabled and clears the paused flag.
        m_engineRpmSound = (EngineRpmSound)a_data[1];
        m_needleActive = true;
        m_isPaused = false;

        m_hudPanel.gameObject.SetActive(true);
        m_hudPanel.PlayShowHUDAnimation();
        m_hudPanel.ToggleDroppedPackage(false);
        m_hudPanel.TogglePedalsOnly(true);
        m_hudPanel.TogglePause(true);

        m_hudPanel.CanPause(true);
    }

    private void HideHUDFinished()
    {
        HidePanel();
    }

    private void PauseHudButtons(params object[] a_data)
    {
        m_isPaused = true;
        m_pauseTime = Time.time;
    }

    private void ResumeHudButtons(params object[] a_data)
    {
        m_isPaused = false;
        // The Time.time elapsed between GAME_PAUSE_STATE and ON_RESUME_PRESSED is passed to the
        // panel.
        float pauseTimeDelta = Time.time - m_pauseTime;
        m_hudPanel.SetPauseTimeDelta(pauseTimeDelta);
    }

    private void ShowPauseHandler(params object[] a_data)
    {
        m_hudPanel.TogglePause(true);
    }

    private void ShowPanelHandler(params object[] a_data)
    {
        // a_data is [run Timer, countdown Timer, BoosterManager, EngineRpmSound]. Interaction is
        // blocked here and released only in OnCountdownCompleteHandler. The timer events added
        // below are removed only through HidePanelHandler; HideHUDFinished hides the panel without
        // removing them.
        m_runTimer = (Timer)a_data[0];
        m_hudPanel.SetBlockUIInteraction(true);

        m_countdownTimer = (Timer)a_data[1];
        m_hudPanel.GetCountdownText().CountdownTimer = m_countdownTimer;

        m_boosterManager = (BoosterManager)a_data[2];
        m_engineRpmSound = (EngineRpmSound)a_data[3];

        m_countdownTimer.OnTick += OnCountdownTickHandler;
        m_countdownTimer.OnComplete += OnCountdownCompleteHandler;

        m_runTimer.OnTick += OnRunTickHandler;

        m_HUDActive = true;
        m_needleActive = true;

        m_hudPanel.gameObject.SetActive(true);
        m_hudPanel.PlayShowHUDAnimation();
        m_hudPanel.TogglePedalsOnly(false);
        m_hudPanel.ToggleDroppedPackage(false);
        m_hudPanel.ToggleDistance(false);
        m_hudPanel.TogglePause(false);

        // Shows the starting run time at once instead of waiting for the first tick.
        UpdateRunTimer();
    }

    private void ShowBoosterButtons(params object[] a_data)
    {
        m_activeBoosters = (List<BoosterUIDataItem>)a_data[0];
        SetActiveBoosterButtons(m_activeBoosters);
    }

    private void HidePanelHandler(params object[] a_data)
    {
        RemoveListeners();
        HidePanel();
    }

    private void RequestHUDPackageTarget(params object[] a_data)
    {
        m_messageService.Send("SEND_HUD_PACKAGE_TARGET", m_hudPanel.GetDroppedPackage(), m_uiCamera);
    }

    private void HidePanel()
    {
        m_HUDActive = false;
        m_needleActive = false;
        m_hudPanel.SetDeliveredBannerActive(false);

        m_hudPanel.gameObject.SetActive(false);
    }

    private void RemoveListeners()
    {
        // Each timer is checked for null because a hide message can arrive before any
        // SHOW_HUD_PANEL.
        if (m_countdownTimer != null)
        {
            m_countdownTimer.OnTick -= OnCountdownTickHandler;
            m_countdownTimer.OnComplete -= OnCountdownCompleteHandler;
        }

        if (m_runTimer != null)
        {
            m_runTimer.OnTick -= OnRunTickHandler;
        }
    }

    private void OnCountdownTickHandler()
    {
        m_hudPanel.GetCountdownText().OnTickHandler();
    }

    private void OnCountdownCompleteHandler()
    {
        m_hudPanel.PlayShowHUDAnimation();
        m_hudPanel.GetCountdownText().OnCompleteHandler();
        // Releases the block set in ShowPanelHandler and reveals the distance readout that was
        // hidden there.
        m_hudPanel.SetBlockUIInteraction(false);
        m_hudPanel.ToggleDistance(true);
    }

    private void OnRunTickHandler()
    {
        UpdateRunTimer();
    }

    private void SetActiveBoosterButtons(List<BoosterUIDataItem> a_activeBoosters)
    {
        m_hudPanel.SetBoosterButtons(a_activeBoosters);
    }

    private void OnDeliveredBannerFinished()
    {
        m_hudPanel.PlayHideHUDAnimation();
    }
}
