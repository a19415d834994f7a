/*
 * Wraps the Argo backend for a Unity game. Init starts two coroutines: one downloads a bootfile
 * config for the app version and, on a 2xx reply, builds a Platform from it; the other waits until
 * the Platform reports ready and then raises OnInitComplete with the API status and provider ids.
 * Later public calls first pass PlatformReadyCheck, then run a coroutine on the Platform's Execute
 * facade and deserialize JSON replies with JsonUtility before calling the success delegate.
 * Failure delegates receive an HTTPResponse, and init problems surface through onInitFailed,
 * OnInvalidVersion or OnForceUpdate.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using Normeno.SDK.Argo;
using Normeno.SDK.Argo.Models;
using Normeno.SDK.Argo.Auth;
using PriraRen.ArgoConfig;
using ZALVOTEC.Utils.Debugging;
using ZALVOTEC.Models;
using Amazon.CognitoSync.SyncManager;
using Amazon;
using Logger = ZALVOTEC.Utils.Debugging.Logger;

namespace Normeno.SDK.Argo.Unity
{
	public class ArgoUnitySDK : MonoBehaviour
	{
		/// <summary>
		/// Init resets this to UNINITIALISED, and it becomes INITIALISED only after a 2xx bootfile
		/// reply.
		/// </summary>
		public enum State
		{
			UNINITIALISED,
			INITIALISED
		}

		/// <summary>
		/// Derived from the bootfile response code: 200 gives UP_TO_DATE, and any other 2xx gives
		/// UPDATE_AVAILABLE.
		/// </summary>
		public enum APIStatus
		{
			UP_TO_DATE,
			UPDATE_AVAILABLE
		}

		/// <summary>
		/// Success delegate for calls whose JSON reply is deserialized into T before delivery.
		/// </summary>
		public delegate void GetSuccessResponse<T>(T a_model);

		public State CurrentState { get; private set; }
		public APIStatus m_apiStatus { get; private set; }
		/// <summary>
		/// True once OnConfigReceived has built the Platform, which happens before the Platform
		/// reports ready.
		/// </summary>
		public bool IsPlatformInitialised { get { return m_platform != null; } }
		/// <summary>
		/// Execute can still be null after the Platform exists, so API calls check both.
		/// </summary>
		public bool IsExecuteFacadeInitialised { get { return (IsPlatformInitialised && m_platform.Execute != null); } }
		
		private const string BOOT_API_BASE_URL = "argo-bootfile-cdn.example";
		private Platform m_platform;
		private string m_facebookToken;
		private ArgoConfig m_config;
		/// <summary>
		/// Stored by Init and handed to Platform.Init when the bootfile arrives.
		/// </summary>
		private bool wipeCognitoCache;
		/// <summary>
		/// Set by OnPlatformReady; WaitForMainThread polls it every frame.
		/// </summary>
		private bool isPlatformReady;
		private Dictionary<ArgoAuthFacade.Providers, string> providersIds;

		public string m_projectName_Dev;
		public string m_projectName_Live;

		/// <summary>
		/// Start clamps this to at most FLOW before copying it to the global Logger level.
		/// </summary>
		public Logger.LogLevel logLevel = Logger.LogLevel.VERBOSE;

		public System.Action m_onAuthActionFailure;
		public System.Action m_onAuthActionSuccess;

		public Action OnForceUpdate;
		public Action OnInvalidVersion;
		public Action OnUpdateAvailable;
		public Action onInitFailed;
		/// <summary>
		/// Raised once the platform is ready, with the API status from the bootfile and the ids
		/// reported by OnPlatformReady.
		/// </summary>
		public Action<APIStatus, Dictionary<ArgoAuthFacade.Providers, string>> OnInitComplete;
		public Action OnGameExit;

		/// <summary>
		/// Setup Argo SDK
		/// </summary>
		void Start()
		{
			// Any level above FLOW is lowered to FLOW.
			if(this.logLevel > Logger.LogLevel.FLOW)
			{
				this.logLevel = Logger.LogLevel.FLOW;
			}

			// Logger.logLevel is static, so this setting applies to every Logger call, not just to
			// this component.
			Logger.logLevel = this.logLevel;

			AWSConfig();
		}
		void OnDestroy()
		{
			if(OnGameExit != null)
			{
				OnGameExit();
			}
		}
		void AWSConfig()
		{
			// Makes the AWS SDK send its HTTP traffic through UnityWebRequest.
			AWSConfigs.HttpClient = AWSConfigs.HttpClientOption.UnityWebRequest;
		}

		IEnumerator RequestConfigForVersion(string version, string stage = "dev")
		{
			string projectName = string.Empty;

			// The live project name is used for every stage.
			projectName = m_projectName_Live;

			string url = string.Format("https://{0}{1}/{2}/{3}/{4}", (stage == "prod") ? string.Empty : string.Format("{0}-", stage), BOOT_API_BASE_URL, projectName, stage, version);

			Logger.Log("ArgoUnitySDK (GetConfigUrlForVersion)", string.Format("Request config url from : {0}", url), Logger.LogLevel.VERBOSE);

			UnityWebRequest request = UnityWebRequest.Get(url);

			yield return request.Send();

			// Only transport failures end here; HTTP error codes arrive in the else branch with
			// responseCode set.
			if (request.isNetworkError)
			{
				throwInitError(request.error);

			}
			else
			{
				string bootfileResponse = request.downloadHandler.text;
				Logger.Log("ArgoUnitySDK (RequestConfigForVersion)", bootfileResponse, Logger.LogLevel.VERBOSE);

				// Any 2xx counts as success. Example: 207 sets UPDATE_AVAILABLE, builds the
				// Platform and then fires OnUpdateAvailable, while 204 also sets UPDATE_AVAILABLE
				// but fires no update callback.
				if (request.responseCode >= 200 && request.responseCode < 300)
				{
					m_apiStatus = request.responseCode == 200 ? APIStatus.UP_TO_DATE : APIStatus.UPDATE_AVAILABLE;
					CurrentState = ArgoUnitySDK.State.INITIALISED;

					OnConfigReceived(bootfileResponse);

					if(request.responseCode == 207 && OnUpdateAvailable != null)
					{
						OnUpdateAvailable();
					}
				}
				else if (request.responseCode == 404)
				{
					// No config exists for this version, so OnInvalidVersion is raised and no
					// Platform is built.
					Logger.Error("ArgoUnitySDK (RequestConfigForVersion)", string.Format("The version {0} does not exist in the API config. Do you have the right client version? If yes, alert your tech lead.", version), Logger.LogLevel.ERRORS);

					if (OnInvalidVersion != null)
					{
						OnInvalidVersion();
					}
				}
				else if (request.responseCode == 426)
				{
					// A 426 reply means this client version must be updated; no Platform is built.
					if (OnForceUpdate != null)
					{
						OnForceUpdate();
					}
				}
				else
				{
					// Any other code, such as a 5xx, is reported through onInitFailed.
					throwInitError(string.Format("The response code {0} is not handled.", request.responseCode));
				}
			}
		}

		void OnConfigReceived(string a_configJsonStr)
		{
			Logger.Log("ArgoUnitySDK (RequestConfig)", "Config Received", Logger.LogLevel.LOG);
			// The bootfile body must be JSON matching ArgoConfig's fields; it also supplies the
			// cdnBaseUrl and newsletterUrl used later.
			m_config = JsonUtility.FromJson<ArgoConfig>(a_configJsonStr);
			m_platform = new Platform(this, m_config);
			// Subscribed before Init so that a ready event raised during Init is not missed.
			m_platform.OnPlatformReady += OnPlatformReady;
			// wipeCognitoCache comes from the last Init call, and sync failures reach onInitFailed
			// through OnSyncFailure.
			m_platform.Init(wipeCognitoCache, null, OnSyncFailure);
		}

		void OnPlatformReady(Dictionary<ArgoAuthFacade.Providers, string> providersIds)
		{
			// Keeps the ids for OnInitComplete; setting the flag ends the wait in
			// WaitForMainThread.
			this.providersIds = providersIds;
			this.isPlatformReady = true;
		}

		string getDevicePlatform(string os)
		{

			// Only the running platform decides the result: Android, iOS and Windows players are
			// named, and any other platform yields an empty string.
			switch (Application.platform) {
			case RuntimePlatform.Android:
				return "Android";
			case RuntimePlatform.IPhonePlayer:
				return "iOS";
			case RuntimePlatform.WindowsPlayer:
				return "Windows";
			default:
				return string.Empty;
			}
		}

		/// <summary>
		/// Returns true when any listed device carries this device's unique identifier, which
		/// SaveUserData stores as advertisingId; a null list counts as absent.
		/// </summary>
		bool hasDevice(Device[] devices)
		{
			if (devices == null)
			{
				return false;
			}

			for (int i = 0; i < devices.Length; i++)
			{
				Device device = devices[i];
				if (device.AdvertisingId == SystemInfo.deviceUniqueIdentifier)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Reports failure only by logging and raising onInitFailed; no exception is thrown.
		/// </summary>
		void throwInitError(string errorDesc)
		{
			Logger.Error("ArgoUnitySDK (throwInitError)", "Initialization failed : " + errorDesc, Logger.LogLevel.ERRORS);

			if (onInitFailed != null)
			{
				onInitFailed();
			}
		}

		/// <summary>
		/// Passed to Platform.Init; the sender and event details are ignored, and only onInitFailed
		/// is raised.
		/// </summary>
		void OnSyncFailure(object a_sender, SyncFailureEventArgs a_e)
		{
			if (onInitFailed != null)
				onInitFailed();
		}

		/// <summary>
		/// Needs a received config. The body goes to onSuccess only on HTTP 200; transport errors
		/// pass the error text, and any other code passes the response body to onFailure.
		/// </summary>
		IEnumerator RequestFileFromS3(string fileName, Action<string> onSuccess, Action<string> onFailure)
		{
			// Without a CDN base url it stops after logging and calls neither callback.
			if (m_config.cdnBaseUrl == null || m_config.cdnBaseUrl == string.Empty)
			{
				Logger.Error("ArgoUnitySDK (RequestFileFromS3)", "This project has no CDN url set up. Request it with the server team", Logger.LogLevel.ERRORS);

				yield break;
			}

			Logger.Log("ArgoUnitySDK (RequestFileFromS3)", string.Format("S3 request to url: {0}/{1}", m_config.cdnBaseUrl, fileName), Logger.LogLevel.VERBOSE);

			UnityWebRequest www = UnityWebRequest.Get(string.Format("{0}/{1}", m_config.cdnBaseUrl, fileName));

			yield return www.Send();

			if (www.isNetworkError)
			{
				if(onFailure != null)
					onFailure(www.error);
			}
			else if (www.responseCode == 200)
			{
				if(onSuccess != null)
					onSuccess(www.downloadHandler.text);
			}
			else
			{
				if(onFailure != null)
					onFailure(www.downloadHandler.text);				
			}
		}

		/// <summary>
		/// Runs alongside the config request and continues only after OnPlatformReady sets the
		/// flag, so a failed or rejected bootfile leaves it waiting.
		/// </summary>
		IEnumerator WaitForMainThread()
		{
			yield return new WaitUntil(() => isPlatformReady == true);

			if(OnInitComplete != null)
				OnInitComplete(m_apiStatus, providersIds);
		}

		/// <summary>
		/// Call this to initialize the SDK
		/// </summary>
		/// <param name="wipeCognitoCache">Clear local cache and fetch fresh data from AWS</param>
		public void Init(bool wipeCognitoCache = false)
		{
			Logger.Log("ArgoUnitySDK (Init)", "Init ArgoSDK", Logger.LogLevel.LOG);
			this.wipeCognitoCache = wipeCognitoCache;
			Logger.Log("ArgoUnitySDK (Init)", string.Format("Wipe Cognito Cache: {0}", wipeCognitoCache.ToString()), Logger.LogLevel.VERBOSE);
			// Callers see UNINITIALISED until a new bootfile succeeds.
			CurrentState = State.UNINITIALISED;
			string stage = string.Empty;

			// The stage is always prod, so the bootfile host carries no stage prefix.
			stage = "prod";

			// Both names must be set, although the request uses only the live one.
			if (string.IsNullOrEmpty(m_projectName_Dev) || string.IsNullOrEmpty(m_projectName_Live))
			{
				Logger.Error("ArgoUnitySDK (Init)", "The project name has not been set in ArgoUnitySDK object. Please set one to init the SDK", Logger.LogLevel.ERRORS);
				return;
			}
			// Both coroutines start together; completion is signalled through OnInitComplete, not
			// by this method returning.
			StartCoroutine(RequestConfigForVersion(Application.version, stage));

			StartCoroutine(WaitForMainThread());
		}

		/// <summary>
		/// Default user Id used on all request sent on the Argo Server
		/// </summary>
		public string GetUserId()
		{
			// Returns "NA" until the Platform exists.
			return IsPlatformInitialised ? m_platform.userId : "NA";
		}

		/// <summary>
		/// Default username used on all request sent on the Argo Server
		/// </summary>
		public string GetUsername()
		{
			// Uses the same "NA" fallback as GetUserId.
			return IsPlatformInitialised ? m_platform.username : "NA";
		}

		#region Get data from custom CDN (S3 minio) e.g -> Getting news from the cloud to auto-update In-Game
		/// <summary>
		/// Inner method used by external method to retrieve remote text documents
		/// </summary>
		/// <param name="path">Path to the folder</param>
		/// <param name="fileName">Asset name</param>
		/// <param name="fileExtension">File extension of the asset</param>
		/// <param name="a_onSuccess">Action returning the string file content</param>
		/// <param name="a_onFailure">Action returning the error message</param>
		void GetFromS3(string path, string fileName, string fileExtension, Action<string> a_onSuccess = null, Action<string> a_onFailure = null)
		{
			// Path must be non-empty, because its first and last characters are read. Example:
			// path "/news/", name "feed" and extension ".json" become "news/feed.json" under the
			// CDN base url.
			path = path[0] == '/' ? path.Substring(1) : path;
			path = path[path.Length - 1] == '/' ? path.Substring(0, path.Length - 1) : path;
			// Every dot is removed, so ".tar.gz" becomes "targz".
			fileExtension = fileExtension.Replace(".", string.Empty);

			fileName = string.Format("{0}/{1}.{2}", path, fileName, fileExtension);

			StartCoroutine(RequestFileFromS3(fileName, a_onSuccess, a_onFailure));
		}
		#endregion

		#region AppConfig
		/// <summary>
		/// Gate for every public API call. When the Platform or its Execute facade is missing, it
		/// returns false and calls any given failure delegate with an empty HTTPResponse.
		/// </summary>
		private bool PlatformReadyCheck(string a_methodName, System.Action<HTTPResponse> a_onFailure = null)
		{
			// Check that the Argo Platform has been initialised
			if (!IsPlatformInitialised)
			{
				Debug.LogWarning(string.Format("{0}() called when Argo Platform hasn't yet been initialised. {1}", a_methodName, a_onFailure != null ? "Calling failure callback." : string.Empty));
				if (a_onFailure != null)
					a_onFailure(new HTTPResponse());

				return false;
			}

			// Check that the Execute Facade has been initialised
			if (!IsExecuteFacadeInitialised)
			{
				Debug.LogWarning(string.Format("{0}() called when Argo ExecuteFacade hasn't yet been initialised. {1}", a_methodName, a_onFailure != null ? "Calling failure callback." : string.Empty));
				if (a_onFailure != null)
					a_onFailure(new HTTPResponse());

				return false;
			}

			return true;
		}

		/// <summary>
		/// Get current configurations from the Argo Server
		/// </summary>
		/// <param name="configId">Name of the config you want to get</param>
		public void GetAppConfig(string configId, GetSuccessResponse<Config> a_onSuccess = null, System.Action<HTTPResponse> a_onFailure = null)
		{
			if(!PlatformReadyCheck("GetAppConfig", a_onFailure))
				return;

			// Execute supplies a coroutine that this component runs; the JSON is wrapped in
			// ApiResponse, and only its single item is passed on.
			StartCoroutine(m_platform.Execute.GetAppConfig(configId, (string a_jsonResponse) =>
			{
				if(a_onSuccess != null)
					a_onSuccess(JsonUtility.FromJson<ApiResponse<Config>>(a_jsonResponse).item);
			}, a_onFailure));
		}
		#endregion

		#region UserData
		public void GetUserData(GetSuccessResponse<UserV3> a_onSuccess = null, System.Action<HTTPResponse> a_onFailure = null)
		{
			if (!PlatformReadyCheck("GetUserData", a_onFailure))
				return;

			// Unlike the other getters, the reply is deserialized straight into UserV3 without the
			// ApiResponse wrapper.
			StartCoroutine(m_platform.Execute.GetUserData((string a_jsonResponse) =>
			{
				if(a_onSuccess != null)
					a_onSuccess(JsonUtility.FromJson<UserV3>(a_jsonResponse));
			}, a_onFailure));
		}
		#endregion

		#region Leaderboards
		#region Config
		public void GetLeaderboardsConfig(GetSuccessResponse<LeaderboardConfig[]> a_onSuccess = null, System.Action<HTTPResponse> a_onFailure = null)
		{
			if (!PlatformReadyCheck("GetLeaderboardsConfig", a_onFailure))
				return;

			// Passes on the wrapper's items array, so the caller receives every leaderboard config
			// in the reply.
			StartCoroutine(m_platform.Execute.GetLeaderboardsConfig((string a_jsonResponse) =>
			{
				if(a_onSuccess != null)
					a_onSuccess(JsonUtility.FromJson<ApiResponse<LeaderboardConfig>>(a_jsonResponse).items);
			}, a_onFailure));
		}
		#endregion

		#region Scores
		/// <summary>
		/// By default this asks for 10 entries from index 0 with a userRange of 10; the friends
		/// variant defaults userRange to 0.
		/// </summary>
		public void GetLeaderboardScores(string leaderboardId, int startIndex = 0, int length = 10, int userRange = 10, GetSuccessResponse<Leaderboard> a_onSuccess = null, System.Action<HTTPResponse> a_onFailure = null)
		{
			if (!PlatformReadyCheck("GetLeaderboardScores", a_onFailure))
				return;

			LeaderboardRequest request = new LeaderboardRequest();
			request.leaderboardId = leaderboardId;
			request.startIndex = startIndex;
			request.length = length;
			request.userRange = userRange;

			Debug.Log("leaderboardId : " + leaderboardId + " startIndex : " + startIndex + " length " + length + "userRange : " + userRange);

			StartCoroutine(m_platform.Execute.GetLeaderboardScores(request, (string a_jsonResponse) =>
			{
				if(a_onSuccess != null)
					a_onSuccess(JsonUtility.FromJson<ApiResponse<Leaderboard>>(a_jsonResponse).item);
			}, a_onFailure));
		}

		public void GetFriendsLeaderboardScores(string leaderboardId, int startIndex = 0, int length = 10, int userRange = 0, GetSuccessResponse<Leaderboard> a_onSuccess = null, System.Action<HTTPResponse> a_onFailure = null)
		{
			if (!PlatformReadyCheck("GetFriendsLeaderboardScores", a_onFailure))
				return;

			LeaderboardRequest request = new LeaderboardRequest();
			request.leaderboardId = leaderboardId;
			request.startIndex = startIndex;
			request.length = length;
			request.userRange = userRange;

			StartCoroutine(m_platform.Execute.GetFriendsLeaderboardScores(request, (string a_jsonResponse) =>
			{
				Logger.Log("ArgoUnitSDK (GetFriendsLeaderboardScores)", string.Format("raw response: {0}", a_jsonResponse), Logger.LogLevel.VERBOSE);
				if(a_onSuccess != null)
					a_onSuccess(JsonUtility.FromJson<ApiResponse<Leaderboard>>(a_jsonResponse).item);
			}, a_onFailure));
		}
		#endregion

		#region Save and Log
		public void SaveUserData(UserV3 a_userModel, GetSuccessResponse<DateTime> a_onSuccess = null, System.Action<HTTPResponse> a_onFailure = null)
		{
			if (!PlatformReadyCheck("SaveUserData", a_onFailure))
				return;

			// Check for device in user data and add one if it's
			// not there already (i.e. just installed the game)
			DeviceModel device = null;
			// device stays null when the current device is already listed, so only a save from an
			// unlisted device sends device details.
			if (!hasDevice(a_userModel.Devices))
			{
				device = new DeviceModel();
				device.advertisingId = SystemInfo.deviceUniqueIdentifier;
				device.clientVersion = Application.version;
				device.model = SystemInfo.deviceModel;
				device.OS = SystemInfo.operatingSystem;
				device.platform = getDevicePlatform(device.OS);
			}

			// The success delegate receives the DateTime produced by Execute.SaveUserData.
			StartCoroutine(m_platform.Execute.SaveUserData(a_userModel, device, (DateTime updatedAtTimestamp) =>
			{ 
				if(a_onSuccess != null)
					a_onSuccess(updatedAtTimestamp);
			}, a_onFailure));
		}

		public void SaveLeaderboardScore(string[] leaderboardIdsList, float score, Action a_onSuccess = null, System.Action<HTTPResponse> a_onFailure = null)
		{
			if (!PlatformReadyCheck("SaveLeaderboardScore", a_onFailure))
				return;

			// One request pairs the single score with all of the listed leaderboard ids.
			SaveScoreRequest request = new SaveScoreRequest();
			request.leaderboardIds = leaderboardIdsList;
			request.score = score;

			StartCoroutine(m_platform.Execute.SaveLeaderboardScore(request, a_onSuccess, a_onFailure));
		}
		#endregion
		#endregion

		#region Analytics
		public void LogTransactions(Transaction[] transactions, System.Action a_onSuccess = null, System.Action<HTTPResponse> a_onFailure = null)
		{
			if (!PlatformReadyCheck("LogTransactions", a_onFailure))
				return;

			// The whole array goes in one call, and both callbacks pass straight to Execute.
			StartCoroutine(m_platform.Execute.LogTransactions(transactions, a_onSuccess, a_onFailure));
		}
		#endregion

		#region Newsletter
		/// <summary>
		/// Retrieve a fresh link to open in browser with the corresponding subscribersID embedded in it
		/// </summary>
		public string GetNewsletterUrl()
		{
			// No failure delegate is passed; if the platform is not ready, the static signup URL
			// from GameConstants is returned instead of a personalised link.
			if (!PlatformReadyCheck("GetNewsletterUrl", null))
			{
				Logger.Log("ArgoUnitSDK (GetNewsletterUrl)", "PlatformReadyCheck failed", Logger.LogLevel.ERRORS);
				return GameConstants.URL_NEWSLETTER_SIGNUP;
			}

			Dictionary<string, string> dicParams = new Dictionary<string, string>();
			dicParams.Add("AppVersion", Application.version);
			dicParams.Add("Model", SystemInfo.deviceModel);
			dicParams.Add("OS", SystemInfo.operatingSystem);
			dicParams.Add("Memory", SystemInfo.systemMemorySize.ToString());
			dicParams.Add("Processors", SystemInfo.processorCount.ToString());
			dicParams.Add("UserId", GetUserId());
			dicParams.Add("AdID", SystemInfo.deviceUniqueIdentifier);
			dicParams.Add("Language", Application.systemLanguage.ToString());

			string stringUrl = string.Empty;
			// Builds a format string of placeholders plus one fragment per parameter, each
			// fragment ending with & except the last. Example: two entries give "{0}{1}" with
			// "AppVersion=1.0&" and "Model=X", which format to "AppVersion=1.0&Model=X".
			string[] formattedParams = new string[dicParams.Count];
			int i = 0;
			foreach (KeyValuePair<string, string> kvp in dicParams)
			{
				stringUrl += string.Format("{{{0}}}", i);
				// Keys and values are URL-escaped, so spaces or & in device strings cannot split
				// the query.
				formattedParams[i] = string.Format("{0}={1}{2}", WWW.EscapeURL(kvp.Key), WWW.EscapeURL(kvp.Value), (i != dicParams.Count - 1 ? "&" : string.Empty));
				i++;
			}

			// The query is appended to newsletterUrl from the bootfile config.
			return string.Format("{0}?{1}", m_config.newsletterUrl, string.Format(stringUrl, formattedParams));
		}
		#endregion

		#region Payment
		public void SavePurchase(string receipt, System.Action<string> onSuccess = null, System.Action<HTTPResponse> a_onFailure = null)
		{
			if (!PlatformReadyCheck("SavePurchase", a_onFailure))
				return;

			StartCoroutine(m_platform.Execute.SavePurchase(receipt, onSuccess, a_onFailure));
		}
		#endregion

		#region Authentification
		public void Login(ArgoAuthFacade.Providers provider, string providerToken, Action<ArgoAuthFacade.LoginStatus> callback, System.Action<HTTPResponse> a_onFailure = null)
		{
			if (!PlatformReadyCheck("Login", a_onFailure))
				return;

			// Login and Logout go to the ArgoAuth facade, but the readiness check still requires
			// Execute as well.
			m_platform.ArgoAuth.Login(provider, providerToken, callback, a_onFailure);
		}

		public void Logout(ArgoAuthFacade.Providers provider, Action onSuccess, System.Action<HTTPResponse> a_onFailure = null)
		{
			if (!PlatformReadyCheck("Logout", a_onFailure))
				return;

			m_platform.ArgoAuth.Logout(provider, onSuccess, a_onFailure);
		}

		/// <summary>
		/// Reset all User data
		/// </summary>
		public void Reset(Action onSuccess)
		{
			// No failure delegate is passed, so when the platform is not ready this only logs a
			// warning and onSuccess is never called.
			if (!PlatformReadyCheck("Reset"))
				return;

			m_platform.ArgoAuth.Reset(onSuccess);
		}
		#endregion

		#region Rewards
		public void GetRewards(Action<PlayerReward[]> a_onSuccess = null, System.Action<HTTPResponse> a_onFailure = null)
		{
			if (!PlatformReadyCheck("GetRewards", a_onFailure))
				return;

			// Delivers the items array of the wrapped reply.
			StartCoroutine(m_platform.Execute.GetRewards((string a_jsonResponse) =>
			{
				if(a_onSuccess != null)
					a_onSuccess(JsonUtility.FromJson<ApiResponse<PlayerReward>>(a_jsonResponse).items);
				
			}, a_onFailure));
		}

		/// <summary>
		/// This and ClaimReward hand the raw reply strings from Execute to the caller without
		/// deserializing them.
		/// </summary>
		public void RequestReward(RequestPlayerReward a_rewardRequest, Action<string> onSuccess = null, System.Action<HTTPResponse> a_onFailure = null)
		{
			if (!PlatformReadyCheck("RequestReward", a_onFailure))
				return;

			StartCoroutine(m_platform.Execute.RequestReward(a_rewardRequest, onSuccess, a_onFailure));
		}

		public void ClaimReward(PlayerReward a_reward, Action<string> a_onSuccess = null, System.Action<HTTPResponse> a_onFailure = null)
		{
			if (!PlatformReadyCheck("ClaimReward", a_onFailure))
				return;

			StartCoroutine(m_platform.Execute.ClaimReward(a_reward, a_onSuccess, a_onFailure));
		}
		#endregion
	}
}
