/*
 * Toggles Google Play sign-in from one button. LogInOut signs out when Social.localUser is
 * authenticated and signs in otherwise, and a pending flag lets only one attempt run at a time.
 * The SocialManager callbacks registered in Start clear that flag, and a successful sign-in or
 * sign-out raises LoginStateChanged.
 */
using PriraRen.Skeleton;
using System;
using UnityEngine;
using UnityEngine.UI;

public class GoogleLogin : MonoBehaviour
{
    #region Member Variables
    [SerializeField] private I2.Loc.LocalizedString m_LoginTerm;
    [SerializeField] private I2.Loc.LocalizedString m_LogoutTerm;

    private bool IsWaitingResult;
	#endregion

	#region Event Functions
	public event Action<GooglePlayLoginStatus> LoginStateChanged;
	#endregion

	#region Private Methods
	private void Awake()
    {
        IsWaitingResult = false;
	}

    private void Start()
    {
        SocialManager.AddOnAuthenticateCallback(OnLoginSuccess);
        SocialManager.AddOnLoggedOutCallback(OnLogoutSuccess);
        SocialManager.AddOnFailAuthenticateCallback(OnLoginFail);
        // A missing connection is routed to OnLoginFail, so it clears the pending flag without
        // raising LoginStateChanged.
        SocialManager.AddOnNoInternetAvailableCallback(OnLoginFail);
    }

    public string GetButtonText()
    {
        if (Social.localUser.authenticated)
        {
            return m_LogoutTerm;
        }
        return m_LoginTerm;
    }
    #endregion

    #region Public Methods

    public void LogInOut()
    {
        // Taps made while an earlier attempt waits for a callback are ignored. Only the
        // SocialManager callbacks clear the flag.
        if (!IsWaitingResult)
        {
            IsWaitingResult = true;
            if (Social.localUser.authenticated)
            {
                AttemptToLogOut();
            }
            else
            {
                AttemptToLogin();
            }
        }
    }

    #endregion

    #region Private Methods

    void AttemptToLogin()
    {
        SocialManager.TryToAuthenticate();
    }

    void AttemptToLogOut()
    {
        SocialManager.SignOut();
    }

    private void OnLoginSuccess()
    {
        IsWaitingResult = false;
        if (LoginStateChanged != null)
        {
            LoginStateChanged(GooglePlayLoginStatus.LoggedIn);
        }
    }

    private void OnLogoutSuccess()
    {
        IsWaitingResult = false;
        if (LoginStateChanged != null)
        {
            LoginStateChanged(GooglePlayLoginStatus.LoggedOut);
        }
    }

    private void OnLoginFail()
    {
        IsWaitingResult = false;
    }
    #endregion
}
