/*
 * Backs the settings screen's buttons: opening fixed links, restoring purchases, toggling the
 * Google login and composing support or feedback emails. While enabled it listens for login state
 * changes and broadcasts UPDATE_SETTINGS so the screen can refresh. The two email actions ask the
 * platform for the advertising ID, build a URL-escaped body holding device details, and open a
 * mailto link. If the platform cannot supply the ID, the same email is sent straight away with a
 * not-supported marker in its place.
 */
using UnityEngine;
using PriraRen.Skeleton.Argo;

public class SettingsManager : MonoBehaviour
{
    [SerializeField]
    private GoogleLogin m_googleLogin = null;

    private GameConfigService m_gameConfigService = null;
    private MessageService m_messageService = null;

    private void Awake()
    {
        m_gameConfigService = ServiceLocator.GetService<GameConfigService>();
        m_messageService = ServiceLocator.GetService<MessageService>();
    }

    private void OnEnable()
    {
        // Paired with the removal in OnDisable, so a disabled settings screen gets no login
        // callbacks and the handler is not added twice when the screen is enabled again.
        m_googleLogin.LoginStateChanged += OnLoginStateChange;
    }

    private void OnDisable()
    {
        m_googleLogin.LoginStateChanged -= OnLoginStateChange;
    }

    private void OnLoginStateChange(GooglePlayLoginStatus a_googlePlaStatus)
    {
        // The status argument is ignored; any change simply asks listeners to rebuild the settings
        // view.
        m_messageService.Send("UPDATE_SETTINGS");
    }

    public void OpenFAQ()
    {
        Application.OpenURL(GameConstants.URL_FAQ);
    }


    /// <summary>
    /// Opens email support via async.
    /// </summary>
    public void OpenEmailSupport()
    {
        string email = GameConstants.SUPPORT_EMAIL;
        string subject = SanitizeURL(GameConstants.SUPPORT_SUBJECT);

        // The callback runs later, once the ID arrives. Its tracking flag and error are not
        // checked, so the ID string goes into the body as given.
        var advertisingIdRequested = Application.RequestAdvertisingIdentifierAsync(
            (string advertisingId, bool trackingEnabled, string error) =>
            {
                 string body = BuildEmailBody(advertisingId);
                 SendEmail(email, subject, body);
            }
        );

        // A false return means the request was not started, so no callback will come and the email
        // is sent here instead; only one of the two paths sends.
        if(!advertisingIdRequested)
        {
            string body = BuildEmailBody(GameConstants.TXT_NOT_SUPPORTED);
            SendEmail(email, subject, body);
        }
    }

    public void OpenEmailFeedback()
    {
        string email = GameConstants.SUPPORT_EMAIL;
        string subject = SanitizeURL(GameConstants.FEEDBACK_SUBJECT);

        var advertisingIdRequested = Application.RequestAdvertisingIdentifierAsync(
            (string advertisingId, bool trackingEnabled, string error) =>
            {
                 string body = BuildEmailBody(advertisingId);
                 SendEmail(email, subject, body);
            }
        );

        if(!advertisingIdRequested)
        {
            string body = BuildEmailBody(GameConstants.TXT_NOT_SUPPORTED);
            SendEmail(email, subject, body);
        }
    }

    public void OpenPrivacyPolicy()
    {
        Application.OpenURL(GameConstants.URL_PRIVACY_POLICY);
    }

    public void RestorePurchase()
    {
        m_gameConfigService.GameItemConfig.RestorePurchases();
    }

    public void OpenMoreGames()
    {
        Application.OpenURL(GameConstants.URL_MORE_GAMES);
    }

    public void GoogleLogInOut()
    {
        m_googleLogin.LogInOut();
    }

    public void EmailSubscribe()
    {
        AnalyticsHelper.Instance.LogEvent(AnalyticsHelper.EventName.NEWSLETTER_SIGNUP);
    }

    #region Newsletter

    public void NewsletterSignup()
    {
        Application.OpenURL(ArgoManager.Instance.GetNewsletterUrl());
    }

    #endregion

    public string AndroidButtonText()
    {
        return m_googleLogin.GetButtonText();
    }

    public bool IsAndroidPlatform()
    {
        return Application.platform == RuntimePlatform.Android;
    }

    private string SanitizeURL(string a_content)
    {
        // Example: "Help me" becomes "Help+me" from the escape and then "Help%20me", because a
        // mailto query is not form-encoded. Escape a string only once, since escaping again turns
        // "%20" into "%2520".
        return WWW.EscapeURL(a_content).Replace("+", "%20");
    }

    private string BuildEmailBody(string a_advertisingID)
    {
        string body = string.Empty;

        // The body opens with twenty " \n " runs, so the device details land below the space where
        // the user types.
        int blankLines = 20;

        for(int i = 0; i < blankLines; ++i)
        {
            body += " \n ";
        }

        body += $"App Version: {Application.version}; Model: {SystemInfo.deviceModel};  OS: {SystemInfo.operatingSystem}; Memory: {SystemInfo.systemMemorySize}; Processor Count: {SystemInfo.processorCount}; UserID: {ArgoManager.Instance.GetUserID()}; AdID: {a_advertisingID}; System Language: {Application.systemLanguage}";

        // The body is escaped here, so callers must pass it to SendEmail as returned and not
        // escape it again.
        return SanitizeURL(body);
    }

    private void SendEmail(string a_emailAddress, string a_subject, string a_body)
    {
        // The subject and body arrive already escaped; the address is inserted unchanged.
        Application.OpenURL("mailto:" + a_emailAddress + "?subject=" + a_subject + "&body=" + a_body);
    }
}
