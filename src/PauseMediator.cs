/*
 * Shows and hides the pause panel on bus messages and turns its buttons into outgoing messages;
 * the home, resume and retry buttons hide the panel before sending theirs. Mute messages keep the
 * panel's sound and music toggles in step with state held elsewhere, and toggle presses send the
 * new state back onto the bus.
 */
using UnityEngine;

/// <summary>
/// Handles pause panel logic
/// </summary>
public class PauseMediator
    : MonoBehaviour {
  [SerializeField]
  private PausePanel m_pausePanel;
  private MessageService m_messageService;

  #region -------------------------------- Unity Methods

  private void Awake() {
    m_messageService = ServiceLocator.GetService<MessageService>();
    m_messageService.Subscribe("SHOW_PAUSE_PANEL", ShowPanelHandler);
    m_messageService.Subscribe("HIDE_PAUSE_PANEL", HidePanelHandler);
    m_messageService.Subscribe("SFX_MUTE", SfxMuteHandler);
    m_messageService.Subscribe("MUSIC_MUTE", MusicMuteHandler);
  }

  private void Start() {
    // The panel is hidden until a show message arrives.
    HidePanel();
  }

  private void OnDestroy() {
    m_messageService.Unsubscribe("SHOW_PAUSE_PANEL", ShowPanelHandler);
    m_messageService.Unsubscribe("HIDE_PAUSE_PANEL", HidePanelHandler);
    m_messageService.Unsubscribe("SFX_MUTE", SfxMuteHandler);
    m_messageService.Unsubscribe("MUSIC_MUTE", MusicMuteHandler);
  }

  private void OnEnable() {
    m_pausePanel.HomePressed += OnHomePressed;
    m_pausePanel.ResumePressed += OnResumePressed;
    m_pausePanel.RetryPressed += OnPauseRetryPressed;
    m_pausePanel.MusicTogglePressed += OnMusicTogglePressed;
    m_pausePanel.SFXTogglePressed += OnSFXTogglePressed;
  }

  private void OnDisable() {
    m_pausePanel.HomePressed -= OnHomePressed;
    m_pausePanel.ResumePressed -= OnResumePressed;
    m_pausePanel.RetryPressed -= OnPauseRetryPressed;
    m_pausePanel.MusicTogglePressed -= OnMusicTogglePressed;
    m_pausePanel.SFXTogglePressed -= OnSFXTogglePressed;
  }

  #endregion -------------------------------

  #region -------------------------------- Panel events
  private void OnHomePressed() {
    HidePanel();
    // Home closes the panel and sends a change to the work order selection state rather than a
    // dedicated home message.
    m_messageService.Send("ON_CHANGE_WORKORDER_SELECT_STATE");
  }

  private void OnResumePressed() {
    HidePanel();
    m_messageService.Send("ON_RESUME_PRESSED");
  }

  private void OnPauseRetryPressed() {
    // A retry from this panel goes through OnRetryPressed, which always sends true as the order
    // board flag.
    OnRetryPressed();
  }

  private void OnRetryPressed() {
    HidePanel();
    bool isOrderBoard = true;
    m_messageService.Send("ON_RETRY_PRESSED", isOrderBoard);
  }

  #endregion -------------------------------

  #region -------------------------------- Helper Methods
  private void ShowPanelHandler(params object[] a_data) {
    // ToggleButtons receives the negated flag: a retry from the tutorial passes false and a normal
    // pause passes true; the buttons are set before the panel is activated.
    bool isRetryFromTutorial = (bool)a_data[0];
    m_pausePanel.ToggleButtons(!isRetryFromTutorial);
    m_pausePanel.gameObject.SetActive(true);
  }

  private void HidePanelHandler(params object[] a_data) {
    HidePanel();
  }

  private void HidePanel() {
    m_pausePanel.gameObject.SetActive(false);
  }

  private void OnMusicTogglePressed(bool a_isActive) {
    m_messageService.Send("ON_MUSIC_TOGGLE_PRESSED", a_isActive);
  }

  private void OnSFXTogglePressed(bool a_isActive) {
    m_messageService.Send("ON_SOUND_TOGGLE_PRESSED", a_isActive);
  }

  private void SfxMuteHandler(params object[] a_data) {
    bool isActive = (bool)a_data[0];
    // Mute messages only update the toggle's appearance and send nothing back, so they cannot echo
    // into another toggle message.
    m_pausePanel.ToggleSfx(isActive);
  }

  private void MusicMuteHandler(params object[] a_data) {
    bool isActive = (bool)a_data[0];
    m_pausePanel.ToggleMusic(isActive);
  }

  #endregion -------------------------------
}
