using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;
using Firebase;
using Firebase.RemoteConfig;
using Firebase.Analytics;
using PriraRen.NetworkManager;


namespace PriraRen.Skeleton.Analytics.Managers
{
	/// <summary>
	/// Responsible for managing setting up and getting information from firebase remote config.
	/// </summary>
	public class RemoteConfigManager : AbstractBootInstance
	{
		/// <summary>
		/// The current state of the configuration manager.
		/// </summary>
		public enum ConfigState
		{
			NEVER,              //this means the config has never been fetched, and therefore using default values.
			PREVIOUS_SESSION,   //this means that the values have previously been fetched, but nothing has been fetched in this session.
			CURRENT_SESSION    //this means that a fetch has been performed in the current session.
		}

		/// <summary>
		/// Recorded in Init and compared with the last fetch time to tell this session's fetch from
		/// an earlier one.
		/// </summary>
		private DateTime m_startDateTime;
		private const string c_environmentUserPropertyName = "Environment";

		/// <summary>
		/// Static instance of the remote config manager.
		/// </summary>
		public static RemoteConfigManager Instance
		{
			get;
			private set;
		}

		void Awake()
		{
			Instance = this;
		}

		/// <summary>
		/// Values fetched in an earlier session are activated first, so they apply even when no
		/// fetch succeeds now.
		/// </summary>
		public override void Init()
		{
			m_startDateTime = System.DateTime.UtcNow;
			FirebaseAnalytics.SetUserProperty(c_environmentUserPropertyName, "LIVE");
			if (FirebaseRemoteConfig.Info.LastFetchStatus == LastFetchStatus.Success)
			{
				FirebaseRemoteConfig.ActivateFetched();
			}

			// Without a connection, boot is marked finished at once and a non-forced fetch is
			// queued for later, so startup never waits on the network.
			if (PriraRen.NetworkManager.NetworkManager.Instance.InternetAvailable())
			{
				GrabRemoteConfig();
			}
			else
			{
				PriraRen.NetworkManager.NetworkManager.Instance.AddNetworkManagerTask(GrabRemoteConfigTask());
				IsBootFinished = true;
			}
		}

		/// <summary>
		/// A zero cache expiration forces a real fetch; the default overload may return cached
		/// values instead.
		/// </summary>
		private void GrabRemoteConfig(bool a_forceUpdate = true)
		{
			if (a_forceUpdate)
			{
				Task fetchTask = FirebaseRemoteConfig.FetchAsync(new TimeSpan(0));
				// Boot stays unfinished until this continuation runs, whether the fetch succeeds
				// or fails.
				fetchTask.ContinueWith(FetchComplete);
			}
			else
			{
				Task fetchTask = FirebaseRemoteConfig.FetchAsync();
				fetchTask.ContinueWith(FetchComplete);
			}
		}

		/// <summary>
		/// Gets the LastFetchStatus status as a string.
		/// </summary>
		/// <returns>The LastFetchStatus status as a string.</returns>
		public string GetLastFetchStatus()
		{
			return FirebaseRemoteConfig.Info.LastFetchStatus.ToString();
		}

		/// <summary>
		/// Gets the Config Keys as an IEnumerable&lt;string&gt;.
		/// </summary>
		/// <returns>The Config Keys as an IEnumerable&lt;string&gt;.</returns>
		public IEnumerable<string> GetConfigKeys()
		{
			return FirebaseRemoteConfig.Keys;
		}


		/// <summary>
		/// Gets the current status of the Config Manager.
		/// </summary>
		/// <returns>The current Loading State of the Config Manager.</returns>
		public ConfigState GetConfigState()
		{
			// A success older than m_startDateTime counts as a previous session; a failure or
			// pending fetch falls back to whether any fetch time can be read.
			ConfigInfo info = FirebaseRemoteConfig.Info;
			switch (info.LastFetchStatus)
			{
				case LastFetchStatus.Success:
					if (DateTime.Compare(info.FetchTime, m_startDateTime) < 0)
					{
						return ConfigState.PREVIOUS_SESSION;
					}
					else
					{
						return ConfigState.CURRENT_SESSION;
					}
				case LastFetchStatus.Failure:
					if (HasPreviouslyFetchedConfig())
					{
						return ConfigState.PREVIOUS_SESSION;
					}
					else
					{
						return ConfigState.NEVER;
					}
				case LastFetchStatus.Pending:
					if (HasPreviouslyFetchedConfig())
					{
						Debug.LogWarning("Config state is in previous, however a fetch is currently in progress. Config state expected to be updated soon");
						return ConfigState.PREVIOUS_SESSION;
					}
					else
					{
						return ConfigState.NEVER;
					}
			}

			return ConfigState.NEVER;
		}

		/// <summary>
		/// Reading FetchTime is used as the probe: an exception means no fetch has ever completed.
		/// </summary>
		private static bool HasPreviouslyFetchedConfig()
		{
			try
			{
				DateTime time = FirebaseRemoteConfig.Info.FetchTime;
			}
			catch (Exception)
			{
				return false;
			}
			return true;
		}

		private void FetchComplete(Task fetchTask)
		{
			// Fetched values are activated only during boot; a fetch that completes after boot
			// leaves them pending until the next Init activates them.
			if (!IsBootFinished)
			{
				FirebaseRemoteConfig.ActivateFetched();
			}

			IsBootFinished = true;
		}

		/// <summary>
		/// Attempts to fetch the value of a bool from the Remote Config cloud
		/// </summary>
		/// <param name="a_remoteConfigValue">The Remote Config Value to fetch.</param>
		/// <param name="a_value">Reference to the value being fetched</param>
		/// <returns>True on successful fetch, False otherwise.</returns>
		public bool TryGetConfigValue(RemoteConfigValueManager.RemoteConfigValue a_remoteConfigValue, ref bool a_value)
		{
			try
			{
				a_value = FirebaseRemoteConfig.GetValue(a_remoteConfigValue.Name).BooleanValue;
				return true;
			}
			catch (Exception e)
			{
				LogNoParamError(a_remoteConfigValue.Name + " " + e);
				return false;
			}
		}

		/// <summary>
		/// Attempts to fetch the value of a long from the Remote Config cloud
		/// </summary>
		/// <param name="a_remoteConfigValue">The Remote Config Value to fetch.</param>
		/// <param name="a_value">Reference to the value being fetched.</param>
		/// <returns>True on successful fetch, False otherwise.</returns>
		public bool TryGetConfigValue(RemoteConfigValueManager.RemoteConfigValue a_remoteConfigValue, ref long a_value)
		{
			try
			{
				a_value = FirebaseRemoteConfig.GetValue(a_remoteConfigValue.Name).LongValue;
				return true;
			}
			catch (Exception e)
			{
				LogNoParamError(a_remoteConfigValue.Name + " " + e);
				return false;
			}
		}

		/// <summary>
		/// Attempts to fetch the value of a double from the Remote Config cloud
		/// </summary>
		/// <param name="a_remoteConfigValue">The Remote Config Value to fetch.</param>
		/// <param name="a_value">Reference to the value being fetched.</param>
		/// <returns>True on successful fetch, False otherwise.</returns>
		public bool TryGetConfigValue(RemoteConfigValueManager.RemoteConfigValue a_remoteConfigValue, ref double a_value)
		{
			try
			{
				a_value = FirebaseRemoteConfig.GetValue(a_remoteConfigValue.Name).DoubleValue;
				return true;
			}
			catch (Exception e)
			{
				LogNoParamError(a_remoteConfigValue.Name + " " + e);
				return false;
			}
		}

		/// <summary>
		/// Attempts to fetch the value of a string from the Remote Config cloud
		/// </summary>
		/// <param name="a_remoteConfigValue">The Remote Config Value to fetch.</param>
		/// <param name="a_value">Reference to the value being fetched.</param>
		/// <returns>True on successful fetch, False otherwise.</returns>
		public bool TryGetConfigValue(RemoteConfigValueManager.RemoteConfigValue a_remoteConfigValue, ref string a_value)
		{
			try
			{
				a_value = FirebaseRemoteConfig.GetValue(a_remoteConfigValue.Name).StringValue;
				return true;
			}
			catch (Exception e)
			{
				LogNoParamError(a_remoteConfigValue.Name + " " + e);
				return false;
			}
		}

		/// <summary>
		/// Unlike the typed overloads this one has no catch, so any exception reaches the caller
		/// and it always returns true.
		/// </summary>
		public bool TryGetConfigValue(RemoteConfigValueManager.RemoteConfigValue a_remoteConfigValue, ref ConfigValue a_value)
		{
			a_value = FirebaseRemoteConfig.GetValue(a_remoteConfigValue.Name);
			return true;
		}

		private static void LogNoParamError(string a_parameterName)
		{
			Debug.LogError("The Parameter " + a_parameterName + " did not have a FirebaseRemoteConfig value available, check the Firebase console to ensure this is setup. Additionally consider creating a default value");
		}

		/// <summary>
		/// The queued fetch waits 30 seconds before running and is not forced, so cached values may
		/// satisfy it.
		/// </summary>
		private NetworkManagerTask GrabRemoteConfigTask()
		{
			NetworkManagerTask task = new NetworkManagerTask
			{
				m_requiredAction = () => { GrabRemoteConfig(false); },
				m_taskName = "GrabRemoteConfig",
				m_timeDelayBeforeTrigger = 30f
			};

			return task;
		}
	}
}
