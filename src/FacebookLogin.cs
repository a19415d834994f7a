/*
 * Drives Facebook login for the UI. LogIn starts a login through FacebookManager unless one is
 * already pending. The manager's static events, subscribed only while enabled, clear the pending
 * flag and forward the new status through LogginStateChanged. GetButtonText picks the logout or
 * login label from the current login state, and login requests, login success and logout success
 * each send an analytics event.
 */
using PriraRen.Skeleton.Analytics;
using System;
using UnityEngine;
using UnityEngine.UI;

public class FacebookLogin : MonoBehaviour
{
    #region Member Variables
    [SerializeField] private I2.Loc.LocalizedString m_LoginTerm;
    [SerializeField] private I2.Loc.LocalizedString m_LogoutTerm;

    private bool m_isWaitingForResult;
    #endregion

    #region Event Functions
    /// <summary>
    /// Raised only with LoggedIn or LoggedOut on success. Failure, cancel and no-internet results
    /// just clear the pending flag without notifying listeners.
    /// </summary>
    public event Action<FacebookLoginStatus> LogginStateChanged;
    #endregion

    #region Public Methods
    public string GetButtonText()
    {
        if (FacebookManager.Instance.IsLoggedIn)
        {
            return m_LogoutTerm;
        }

        return m_LoginTerm;
    }

    public bool GetFacebookLoggedIn()
    {
        return FacebookManager.Instance.IsLoggedIn;
    }

    public void LogIn(Origin a_origin)
    {
        // Keeps repeated taps from starting a second login before a result arrives. Any one of the
        // five manager callbacks clears the flag.
        if (!m_isWaitingForResult)
        {
            m_isWaitingForResult = true;
            FacebookManager.Instance.Login();
        }

        // The registration event is logged on every call, including calls that found a login
        // already pending. It is tagged with the lowercased origin name.
        var eventData = new System.Collections.Generic.Dictionary<string, object>();
        eventData.Add("fb_sign_in_origin", a_origin.ToString().ToLower());
        eventData.Add("fb_registration_method", "facebook");

        AnalyticsHelper.Instance.LogEvent(PredefinedEvent.EventCompletedRegistration, eventData);
    }
    #endregion

    #region Private Methods
    private void Awake()
    {
        m_isWaitingForResult = false;
    }

    private void OnEnable()
    {
		// These are static events, so the handlers are removed in OnDisable; otherwise the manager
		// would keep the component referenced and keep calling it.
		FacebookManager.OnLoginSuccess += OnLoginSuccess;
		FacebookManager.OnLogoutSuccess += OnLogoutSuccess;
        FacebookManager.OnLoginFail += OnLoginFail;
        FacebookManager.OnLoginCancel += OnLoginCanceled;
        FacebookManager.OnNoInternetAvailable += OnNoInternetAvailable;
    }

    private void OnDisable()
    {
        FacebookManager.OnLoginSuccess -= OnLoginSuccess;
        FacebookManager.OnLogoutSuccess -= OnLogoutSuccess;
        FacebookManager.OnLoginFail -= OnLoginFail;
        FacebookManager.OnLoginCancel -= OnLoginCanceled;
        FacebookManager.OnNoInternetAvailable -= OnNoInternetAvailable;
    }

    private void OnLoginSuccess(string a_response)
    {
        m_isWaitingForResult = false;

        if (LogginStateChanged != null)
        {
            LogginStateChanged(FacebookLoginStatus.LoggedIn);
        }

        var eventData = new System.Collections.Generic.Dictionary<string, object>();
        eventData.Add("sign_up_method", "facebook");
        eventData.Add("fb_registration_method", "facebook");
        AnalyticsHelper.Instance.LogEvent(PredefinedEvent.EventCompletedRegistration, eventData);
    }

	private void OnLogoutSuccess(string a_response)
	{
		m_isWaitingForResult = false;

		if (LogginStateChanged != null)
		{
			LogginStateChanged(FacebookLoginStatus.LoggedOut);
		}

        var eventData = new System.Collections.Generic.Dictionary<string, object>();
        eventData.Add("sign_up_method", "facebook");

        // Logout reports a separate LOGOUT event that carries only sign_up_method.
        AnalyticsHelper.Instance.LogEvent(AnalyticsHelper.EventName.LOGOUT, eventData );
	}

    private void OnLoginFail(string a_response)
    {
        m_isWaitingForResult = false;
    }

    private void OnLoginCanceled(string a_response)
    {
        m_isWaitingForResult = false;
    }

    private void OnNoInternetAvailable()
    {
        m_isWaitingForResult = false;
    }
    #endregion
}
