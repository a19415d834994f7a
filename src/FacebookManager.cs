using System;
using System.Collections.Generic;
using UnityEngine;

using Facebook.MiniJSON;
using GDPR_Manager;
using PriraRen.NetworkManager;
using PriraRen.Skeleton;
using PriraRen.Skeleton.Analytics.Managers;
using Firebase.Analytics;
using UnityEngine.Events;

public class FacebookManager : AbstractBootInstance
{
	//Facebook live login callback
	public delegate void FacebookManagerLoginEvent(string a_response);
	/// <summary>
	/// All four events are static, so subscribers outlive any single FacebookManager instance.
	/// </summary>
	public static event FacebookManagerLoginEvent OnLoginSuccess;
	public static event FacebookManagerLoginEvent OnLoginFail;
	public static event FacebookManagerLoginEvent OnLogoutSuccess;
	public static event FacebookManagerLoginEvent OnLoginCancel;

	public static System.Action OnLogoutRequested;
	public static System.Action OnNoInternetAvailable;

	private readonly List<string>m_readPermisions=new List<string>{"public_profile","email","user_friends"};
	private static FacebookManager _instance=null;
	private StringEvent m_facebookAuthEvent = new StringEvent();

	//Static property for accssing the current instance of the prefab on the scene
	public static FacebookManager Instance
	{
		get
		{
			return _instance;
		}
	}

	//Is Token generated from login success
	public static bool HasValidSessionToken
	{
		get
		{
			return (Facebook.Unity.AccessToken.CurrentAccessToken != null && !string.IsNullOrEmpty (Facebook.Unity.AccessToken.CurrentAccessToken.TokenString));
		}
	}

	//Token generated during login
	public static string SessionToken
	{
		get
		{
			return HasValidSessionToken ? Facebook.Unity.AccessToken.CurrentAccessToken.TokenString : null;
		}
	}

	//Returns logged in state
	public bool IsLoggedIn
	{
		get
		{
			return Facebook.Unity.FB.IsLoggedIn;
		}
	}

	/// <summary>
	/// Boot completes in OnFacebookInitComplete, immediately if the SDK is already initialised,
	/// otherwise when its asynchronous init returns.
	/// </summary>
	public override void Init()
	{
		_instance = this;

		if (!Facebook.Unity.FB.IsInitialized)
		{
			// Initialize the Facebook SDK
			Facebook.Unity.FB.Init(OnFacebookInitComplete, OnHideUnity);
		}
		else
		{
			// Already initialized, code safe to use Facebook API's
			OnFacebookInitComplete();
		}

		// A GDPR opt-out logs the user out of Facebook.
		GDPRStateManager.AddOptOutAction(LogOut);
	}

	//Login captures additional information from the user through this method
	public void Login()
	{

		// Offline logins are not attempted; only OnNoInternetAvailable is raised.
		if (!NetworkManager.Instance.InternetAvailable())
		{
			if (OnNoInternetAvailable != null)
			{
				OnNoInternetAvailable();
			}

			return;
		}
			
		Facebook.Unity.FB.LogInWithReadPermissions(m_readPermisions,FacebookLoginCallback);
	}

	//Logout signs the user out of Facebook session
	public void LogOut()
	{
        Facebook.Unity.FB.LogOut();
        
        // Logout success is judged by FB.IsLoggedIn straight after LogOut returns.
        if (!IsLoggedIn)
        {
            if (OnLogoutSuccess != null)
            {
                // The logout analytics event is only sent when something listens to
                // OnLogoutSuccess.
                OnLogoutSuccess("success");
                GCDebug.Log("Facebook logout successful.");
                SendFacebookConnectionAnalytics(false);
            }
        }
        else
        {
            GCDebug.LogWarning("Facebook logout failed!");    
        }
	}

	//Notifies listeners that a logout has been requested
	public void RequestLogOut()
	{
		if (OnLogoutRequested != null)
		{
			OnLogoutRequested();
		}
	}

	public void AddAuthListener(UnityAction<string> a_onAuth)
	{
		m_facebookAuthEvent.AddListener(a_onAuth);
	}

	public void RemoveAuthListener(UnityAction<string> a_onAuth)
	{
		m_facebookAuthEvent.RemoveListener(a_onAuth);
	}

	//Called when Facebook API initialized successfully.
	void OnFacebookInitComplete()
	{
		// Boot is marked finished even when initialisation failed, so startup continues without
		// Facebook.
		if (Facebook.Unity.FB.IsInitialized)
		{
			GCDebug.Log("OnFacebookInitComplete() FB.IsLoggedIn : " + Facebook.Unity.FB.IsLoggedIn);
		}
		else
		{
			GCDebug.Log ("Facebook initialization failed.");
		}

		IsBootFinished = true;
	}

	//Callback for Facebook login, is called whenever there is an attempt for login with Facebook.
	private void FacebookLoginCallback(Facebook.Unity.ILoginResult a_result)
	{
        string response;
        // Checks run in order: null, error, cancel, then success; any other case is reported as a
        // failure with "Empty Response".
        if (a_result == null)
		{
			response = "Null Response";
			OnLoginFailed (response);
		} 
		else if (!String.IsNullOrEmpty(a_result.Error))
		{
			response = "Error Response: " + a_result.Error;
			OnLoginFailed (response);
		}
		else if (a_result.Cancelled)
		{
			response = "Cancelled Response: " + a_result.RawResult;
			OnLoginCancelled (response);
		}
		else if (!string.IsNullOrEmpty(a_result.RawResult) && Facebook.Unity.FB.IsLoggedIn)
		{
			response = "Success Response";

			GCDebug.Log(response);

			OnLoginSuccessful (a_result);
		}
		else
		{
			response = "Empty Response";
			OnLoginFailed(response);
		}
	}

	//Event thrown after successfull login
	void OnLoginSuccessful(Facebook.Unity.ILoginResult a_result)
	{
		// Auth listeners get the access token before the static success event fires.
		m_facebookAuthEvent.Invoke(a_result.AccessToken.TokenString);

		if (OnLoginSuccess != null)
		{
			OnLoginSuccess("success");
		}

		SendFacebookConnectionAnalytics(true);
	}

	//Event thrown after failed login
	void OnLoginFailed(string a_response)
	{
		if (OnLoginFail != null)
		{
			OnLoginFail(a_response);
		}
	}

	//Event thrown when user cancels login
	void OnLoginCancelled(string a_response)
	{
		if (OnLoginCancel != null)
		{
			OnLoginCancel(a_response);
		}
	}


	//Called when Unity is paused (e.g. another app was launched or the screen was turned off)
	void OnHideUnity(bool a_isGameShown)
	{

	}

	private void SendFacebookConnectionAnalytics(bool loggedIn)
	{
		// Analytics events are dropped when the analytics manager is missing or still booting.
		if (AnalyticsManager.Instance == null || !AnalyticsManager.Instance.IsBootFinished)
			return;

		// Logout events also carry sign_up_method set to "facebook".
		Dictionary<string, object> eventParameters = new Dictionary<string, object>
		{
			{ "sign_up_method", "facebook" }
		};

		string evenName = loggedIn ? "login" : "logout";
		
		AnalyticsManager.Instance.LogEvent(evenName, eventParameters);
	}


}
