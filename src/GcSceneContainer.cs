/*
 * Serializable Unity data that stores a scene reference, its name and a loading-screen flag, and
 * exposes only the name and flag as read-only.
 */
using System;

using UnityEngine;

[Serializable]
public class GcSceneContainer
{
	[SerializeField]
	UnityEngine.Object m_sceneAsset;

	[SerializeField]
	string m_sceneName = string.Empty;

	[SerializeField]
	bool m_holdLoadingScreenUntilAwake;

	public string SceneName
	{
		get
		{
			return m_sceneName;
		}
	}

	public bool HoldLoadingScreenUntilAwake
	{
		get
		{
			return m_holdLoadingScreenUntilAwake;
		}
	}
}
