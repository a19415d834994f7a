using System;
using System.Collections;
using System.Collections.Generic;
using PriraRen.Skeleton;
using PriraRen.Skeleton.Analytics.Managers;
using PriraRen.Skeleton.Argo;
using PriraRen.Skeleton.Scores.Managers;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace DalmeTor.StartUp
{
	/// <summary>
	/// Drives the startup scene: runs the boot steps stage by stage, fills the loading bar, plays
	/// the intro, loads the game scenes beside this one, then raises m_OnStartupFinished.
	/// </summary>
	public class GCStartUpManager : MonoBehaviour
	{
		public static GCStartUpManager Instance { get; private set; }

		public Action m_OnStartupFinished;

		[SerializeField] private LoadingScreen m_loadingScreen;
		[SerializeField] private List<GcSceneContainer> m_gameScenes = new List<GcSceneContainer>();

		[SerializeField] private ConsoleReporterBootManager m_consoleReporterBootManager;
		[SerializeField] private ServerTimeManager m_serverTimeManager;
		[SerializeField] private FacebookManager m_facebookManager;
		[SerializeField] private RemoteConfigManager m_remoteConfigManager;
		[SerializeField] private AdManager m_adManager;
		[SerializeField] private AnalyticsManager m_analyticsManager;
		[SerializeField] private ArgoManager m_argoManager;
		[SerializeField] private AssetServiceBootInstance m_assetServiceBootInstance;
		[SerializeField] private ScoreManager m_scoreManager;

		private List<AbstractBootInstance> m_bootInstances = new List<AbstractBootInstance>();
		private LoadingBarStatus m_loadingBarStatus;

		private void Awake()
		{
			Instance = this;
		}

		/// <summary>
		/// Runs after every Awake, so NetworkManager, AssetService and the other singletons of the
		/// scene are registered before the first Init.
		/// </summary>
		private void Start()
		{
			StartCoroutine(StartUp());
		}

		/// <summary>
		/// A stage starts once every step of the one before has finished: Facebook before Argo and
		/// analytics, remote config before the asset service, Argo before the score providers.
		/// </summary>
		private IEnumerator StartUp()
		{
			AbstractBootInstance[][] temp_stages =
			{
				new AbstractBootInstance[] { m_consoleReporterBootManager, m_serverTimeManager, m_facebookManager, m_remoteConfigManager, m_adManager },
				new AbstractBootInstance[] { m_analyticsManager, m_argoManager, m_assetServiceBootInstance },
				new AbstractBootInstance[] { m_scoreManager },
			};

			foreach (AbstractBootInstance[] temp_stage in temp_stages)
			{
				m_bootInstances.AddRange(temp_stage);
			}
			m_loadingBarStatus = new LoadingBarStatus(m_bootInstances.Count);

			foreach (AbstractBootInstance[] temp_stage in temp_stages)
			{
				foreach (AbstractBootInstance temp_bootInstance in temp_stage)
				{
					temp_bootInstance.Init();
				}

				// Polled from the next frame on, so the Start of every object of the scene (the
				// intro's Instance among them) has run before the intro is asked for.
				do
				{
					UpdateLoadingBar();
					yield return null;
				}
				while (!Array.TrueForAll(temp_stage, a_bootInstance => a_bootInstance.IsBootFinished));
			}
			UpdateLoadingBar();

			bool temp_introFinished = false;
			IntroAnimation.Instance.PlayAnimation(() => temp_introFinished = true);
			yield return new WaitUntil(() => temp_introFinished);

			// Additive, so the boot steps of this scene live on beside the game.
			foreach (GcSceneContainer temp_scene in m_gameScenes)
			{
				AsyncOperation temp_load = SceneManager.LoadSceneAsync(temp_scene.SceneName, LoadSceneMode.Additive);
				if (temp_scene.HoldLoadingScreenUntilAwake)
				{
					yield return temp_load;
				}
			}

			m_loadingScreen.gameObject.SetActive(false);

			if (m_OnStartupFinished != null)
			{
				m_OnStartupFinished();
			}
		}

		private void UpdateLoadingBar()
		{
			float temp_progress = 0.0f;
			foreach (AbstractBootInstance temp_bootInstance in m_bootInstances)
			{
				temp_progress += temp_bootInstance.Progress;
			}

			m_loadingBarStatus.CurrentProgress = temp_progress;
			m_loadingScreen.SetLoadingBarProgress(m_loadingBarStatus.CurrentProgress / m_loadingBarStatus.PartsToLoad);
		}
	}
}
