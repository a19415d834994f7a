using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Networking;

namespace DalmeTor.Utility
{
	/// <summary>
	/// A GET request that is retried after a delay when it fails, up to a number of retries; the
	/// page goes to the success callback, or the fail callback is called once all tries failed.
	/// </summary>
	public class GCWebRequest : MonoBehaviour
	{
		[SerializeField]
		private int m_maxRetries = 3;

		[SerializeField]
		private float m_retryDelaySeconds = 2f;

		private State m_state;
		private string m_url;
		private Action<DownloadHandler> m_onSuccess;
		private Action m_onFail;
		private UnityWebRequest m_webRequest;
		private int m_retryCount;
		private float m_retryTime;

		public void Init(string a_url, Action<DownloadHandler> a_onSuccess, Action a_onFail)
		{
			m_url = a_url;
			m_onSuccess = a_onSuccess;
			m_onFail = a_onFail;
			m_retryCount = 0;
			m_state = State.INIT;
			// The request outlives the scene that made it: a consent screen that moves on at once
			// still learns the page's answer.
			DontDestroyOnLoad(gameObject);
			StartCoroutine(RunRequest());
		}

		/// <summary>
		/// Moves through the states once a frame until it stops.
		/// </summary>
		private IEnumerator RunRequest()
		{
			while (m_state != State.STOPPED_SUCCESS && m_state != State.STOPPED_FAILED)
			{
				switch (m_state)
				{
					case State.INIT:
					case State.RETRY:
						m_webRequest = UnityWebRequest.Get(m_url);
						m_webRequest.SendWebRequest();
						m_state = State.CHECKING_WEB_REQUEST_STATUS;
						break;
					case State.CHECKING_WEB_REQUEST_STATUS:
						if (m_webRequest.isDone)
						{
							m_state = m_webRequest.isNetworkError || m_webRequest.isHttpError ? State.FAILED : State.SUCCESS;
						}
						break;
					case State.SUCCESS:
						m_state = State.STOPPED_SUCCESS;
						m_onSuccess(m_webRequest.downloadHandler);
						break;
					case State.FAILED:
						Debug.LogWarning("GCWebRequest - " + m_url + " failed: " + m_webRequest.error);
						m_retryTime = Time.unscaledTime + m_retryDelaySeconds;
						m_state = State.CHECKING_RETRY_STATUS;
						break;
					case State.CHECKING_RETRY_STATUS:
						if (m_retryCount >= m_maxRetries)
						{
							m_state = State.STOPPED_FAILED;
							m_onFail();
						}
						else if (Time.unscaledTime >= m_retryTime)
						{
							m_retryCount++;
							m_state = State.RETRY;
						}
						break;
				}
				yield return null;
			}
		}
	}
}
