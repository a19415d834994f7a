using System;
using System.Collections;
using System.IO;
using AssetBundleManagement.ConfigData;
using UnityEngine;
using UnityEngine.Networking;

namespace AssetBundleManagement
{
	/// <summary>
	/// Loads one asset bundle from a base URL (the remote host, the cached remote URL or the local
	/// StreamingAssets folder) through a web request kept in the bundle cache by hash, reports its
	/// progress each frame and its outcome on a later frame, and records the loaded bundle's config.
	/// </summary>
	public class AssetWebLoaderModule : MonoBehaviour
	{
		/// <summary>
		/// a_onLoaded runs before a_completeHandler; a failure calls only a_errorHandler with the
		/// error and the bundle name. Every handler may be null.
		/// </summary>
		public void LoadBundle(string a_baseUrl, string a_bundleName, string a_hash, uint a_crc,
			Action<AssetBundle, AssetLoadType> a_onLoaded, Action<bool> a_completeHandler, Action<string, string> a_errorHandler,
			Action<float, string> a_progressHandler, AssetLoadType a_assetLoadType)
		{
			StartCoroutine(LoadBundleRoutine(a_baseUrl, a_bundleName, a_hash, a_crc, a_onLoaded, a_completeHandler,
				a_errorHandler, a_progressHandler, a_assetLoadType));
		}

		private IEnumerator LoadBundleRoutine(string a_baseUrl, string a_bundleName, string a_hash, uint a_crc,
			Action<AssetBundle, AssetLoadType> a_onLoaded, Action<bool> a_completeHandler, Action<string, string> a_errorHandler,
			Action<float, string> a_progressHandler, AssetLoadType a_assetLoadType)
		{
			UnityWebRequest l_request = UnityWebRequestAssetBundle.GetAssetBundle(Path.Combine(a_baseUrl, a_bundleName), Hash128.Parse(a_hash), a_crc);
			l_request.SendWebRequest();
			// Yields at least once, so the outcome always comes after every bundle of the group
			// has been asked for.
			do
			{
				if (a_progressHandler != null)
				{
					a_progressHandler(l_request.downloadProgress, a_bundleName);
				}

				yield return null;
			}
			while (!l_request.isDone);

			AssetBundle l_bundle = DownloadHandlerAssetBundle.GetContent(l_request);
			if (l_bundle == null)
			{
				if (a_errorHandler != null)
				{
					a_errorHandler(a_assetLoadType + " load of " + a_bundleName + " failed: " + l_request.error, a_bundleName);
				}

				yield break;
			}

			if (a_progressHandler != null)
			{
				a_progressHandler(1f, a_bundleName);
			}

			AssetBundleLoadedConfig.AddNewLoadedConfig(new AssetBundleConfig { Name = a_bundleName, Hash = a_hash, Crc = a_crc });
			if (a_onLoaded != null)
			{
				a_onLoaded(l_bundle, a_assetLoadType);
			}

			if (a_completeHandler != null)
			{
				a_completeHandler(true);
			}
		}
	}
}
