/*
 * Shows the settings panel using login state supplied by the show message, and turns each of its
 * buttons into a bus message, so the panel itself holds no game logic. The connect, like and
 * newsletter buttons share one prompt message, told apart by a SocialEngagements value; most other
 * buttons send their own message, several tagged with Origin.SETTINGS. Mute messages update the
 * panel's sound and music toggles in the same way as the pause mediator. Panel events are attached
 * only while enabled, while bus subscriptions last from Awake to OnDestroy.
 */
using UnityEngine;

public class SettingsMediator
    : MonoBehaviour {
  [SerializeField]
  private SettingsPanel m_settingsPanel;
  private MessageService m_messageService;

  #region -------------------------------- Unity Methods
  private void Awake() {
    m_messageService = ServiceLocator.GetService<MessageService>();
    m_messageService.Subscribe("SHOW_SETTINGS_PANEL", ShowPanelHandler);
    m_messageService.Subscribe("HIDE_SETTINGS_PANEL", HidePanelHandler);
    // The pause mediator subscribes to the same mute messages, so both panels' toggles follow a
    // single mute change.
    m_messageService.Subscribe("SFX_MUTE", SfxMuteHandler);
    m_messageService.Subscribe("MUSIC_MUTE", MusicMuteHandler);
  }

  private void OnDestroy() {
    m_messageService.Unsubscribe("SHOW_SETTINGS_PANEL", ShowPanelHandler);
    m_messageService.Unsubscribe("HIDE_SETTINGS_PANEL", HidePanelHandler);
    m_messageService.Unsubscribe("SFX_MUTE", SfxMuteHandler);
    m_messageService.Unsubscribe("MUSIC_MUTE", MusicMuteHandler);
  }

  private void Start() {
    // The panel is hidden until a show message arrives.
    HidePanel();
  }

  private void OnEnable() {
    m_settingsPanel.FAQPressed += OnFAQPressed;
    m_settingsPanel.EmailSupportPressed += OnEmailSupportPressed;
    m_settingsPanel.PrivacyPolicyPressed += OnPrivacyPolicyPressed;
    m_settingsPanel.RestorePurchasesPressed += OnRestorePurchasesPressed;
    m_settingsPanel.MoreGamesPressed += OnMoreGamesPressed;
    m_settingsPanel.MusicTogglePressed += OnMusicTogglePressed;
    m_settingsPanel.SFXTogglePressed += OnSFXTogglePressed;
    m_settingsPanel.FacebookLoginPressed += OnFacebookLoginPressed;
    m_settingsPanel.AndroidLoginPressed += OnAndroidLoginPressed;
    m_settingsPanel.EmailSubscribePressed += OnEmailSubscribePressed;
    m_settingsPanel.FacebookLikeBeanPressed += OnFacebookLikeBeanPressed;
    m_settingsPanel.FacebookLikeDalmeTorPressed += OnFacebookLikeDalmeTorPressed;
    m_settingsPanel.TwitterFollowPressed += OnTwitterFollowPressed;
    m_settingsPanel.NewsletterSignupPressed += OnNewsletterSignup;
  }

  private void OnDisable() {
    m_settingsPanel.FAQPressed -= OnFAQPressed;
    m_settingsPanel.EmailSupportPressed -= OnEmailSupportPressed;
    m_settingsPanel.PrivacyPolicyPressed -= OnPrivacyPolicyPressed;
    m_settingsPanel.RestorePurchasesPressed -= OnRestorePurchasesPressed;
    m_settingsPanel.MoreGamesPressed -= OnMoreGamesPressed;
    m_settingsPanel.MusicTogglePressed -= OnMusicTogglePressed;
    m_settingsPanel.SFXTogglePressed -= OnSFXTogglePressed;
    m_settingsPanel.FacebookLoginPressed -= OnFacebookLoginPressed;
    m_settingsPanel.AndroidLoginPressed -= OnAndroidLoginPressed;
    m_settingsPanel.EmailSubscribePressed -= OnEmailSubscribePressed;
    m_settingsPanel.FacebookLikeBeanPressed -= OnFacebookLikeBeanPressed;
    m_settingsPanel.FacebookLikeDalmeTorPressed -= OnFacebookLikeDalmeTorPressed;
    m_settingsPanel.TwitterFollowPressed -= OnTwitterFollowPressed;
    m_settingsPanel.NewsletterSignupPressed -= OnNewsletterSignup;
  }

  #endregion -------------------------------

  #region -------------------------------- Helper Methods

  private void SfxMuteHandler(params object[] a_data) {
    bool isActive = (bool)a_data[0];
    m_settingsPanel.ToggleSfx(isActive);
  }

  private void MusicMuteHandler(params object[] a_data) {
    bool isActive = (bool)a_data[0];
    m_settingsPanel.ToggleMusic(isActive);
  }

  private void ShowPanelHandler(params object[] a_data) {
    // Payload order is the social login flag, its button text, the gameCenter login text, then the
    // gameCenter login flag; the last two feed the Android button.
    bool loggedIn = (bool)a_data[0];
    string loginText = (string)a_data[1];
    string gameCenterLoginText = (string)a_data[2];
    bool gameCenterLoggedIn = (bool)a_data[3];
    // The panel is activated first, then its buttons and the language list are filled.
    m_settingsPanel.gameObject.SetActive(true);
    m_settingsPanel.PopulateFacebookButtonText(loginText);
    m_settingsPanel.SetFacebookButtonState(loggedIn);
    m_settingsPanel.PopulateAndroidButtonText(gameCenterLoginText);
    m_settingsPanel.ToggleAndroid(gameCenterLoggedIn);
    m_settingsPanel.PopulateLanguages();
  }

  private void HidePanelHandler(params object[] a_data) {
    HidePanel();
  }

  private void HidePanel() {
    m_settingsPanel.gameObject.SetActive(false);
  }

  private void OnFacebookLoginPressed() {
    // The login goes through the prompt message with FB_CONNECT; the receiver decides whether a
    // prompt is shown.
    m_messageService.Send("OPEN_SOCIAL_PROMPT_OR_NOT", SocialEngagements.FB_CONNECT, Origin.SETTINGS);
  }

  private void OnMusicTogglePressed(bool a_isActive) {
    m_messageService.Send("ON_MUSIC_TOGGLE_PRESSED", a_isActive);
  }

  private void OnSFXTogglePressed(bool a_isActive) {
    m_messageService.Send("ON_SOUND_TOGGLE_PRESSED", a_isActive);
  }

  private void OnFAQPressed() {
    m_messageService.Send("ON_FAQ_PRESSED");
  }

  private void OnEmailSupportPressed() {
    // The origin lets the support handler know the request came from settings.
    m_messageService.Send("ON_EMAIL_SUPPORT", Origin.SETTINGS);
  }

  private void OnPrivacyPolicyPressed() {
    m_messageService.Send("OPEN_PRIVACY_POLICY_POPUP");
  }

  private void OnRestorePurchasesPressed() {
    m_messageService.Send("ON_RESTORE_PURCHASE");
  }

  private void OnMoreGamesPressed() {
    m_messageService.Send("ON_MORE_GAMES");
  }

  private void OnAndroidLoginPressed() {
    m_messageService.Send("ON_ANDROID_LOGIN");
  }

  private void OnEmailSubscribePressed() {
    m_messageService.Send("ON_EMAIL_SUBSCRIBE");
  }

  private void OnFacebookLikeBeanPressed() {
    // The same prompt message as the login button, told apart only by the FB_LIKE value.
    m_messageService.Send("OPEN_SOCIAL_PROMPT_OR_NOT", SocialEngagements.FB_LIKE, Origin.SETTINGS);
  }

  private void OnFacebookLikeDalmeTorPressed() {
    // Unlike the other like button, this one sends its own message instead of the prompt message.
    m_messageService.Send("ON_FACEBOOK_LIKE_DALMETOR",Origin.SETTINGS);
  }

  private void OnTwitterFollowPressed() {
    m_messageService.Send("ON_TWITTER_FOLLOW",Origin.SETTINGS);
  }

  private void OnNewsletterSignup() {
    // The newsletter signup also goes through the prompt message, using the NEWSLETTER value.
    m_messageService.Send("OPEN_SOCIAL_PROMPT_OR_NOT", SocialEngagements.NEWSLETTER, Origin.SETTINGS);
  }

  #endregion ---------------------------------
}
