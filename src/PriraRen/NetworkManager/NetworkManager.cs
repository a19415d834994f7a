using System.Collections.Generic;
using UnityEngine;

namespace PriraRen.NetworkManager
{
	/// <summary>
	/// Tells whether the device is online, and holds tasks that wait for the connection: each runs
	/// once, after the network has been back for its delay.
	/// </summary>
	public class NetworkManager : MonoBehaviour
	{
		private readonly List<NetworkManagerTask> m_tasks = new List<NetworkManagerTask>();

		/// <summary>
		/// Seconds the connection has been up without a break; 0 while offline.
		/// </summary>
		private float m_timeOnline;

		public static NetworkManager Instance
		{
			get;
			private set;
		}

		private void Awake()
		{
			Instance = this;
		}

		public bool InternetAvailable()
		{
			return Application.internetReachability != NetworkReachability.NotReachable;
		}

		public void AddNetworkManagerTask(NetworkManagerTask a_task)
		{
			m_tasks.Add(a_task);
		}

		private void Update()
		{
			if (!InternetAvailable())
			{
				m_timeOnline = 0f;
				return;
			}

			m_timeOnline += Time.unscaledDeltaTime;
			// A copy, so a task may add another task while it runs.
			foreach (NetworkManagerTask temp_task in m_tasks.ToArray())
			{
				if (m_timeOnline >= temp_task.m_timeDelayBeforeTrigger)
				{
					m_tasks.Remove(temp_task);
					Debug.Log("NetworkManager - running task " + temp_task.m_taskName);
					temp_task.m_requiredAction();
				}
			}
		}
	}
}
