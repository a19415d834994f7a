/*
 * Serves assets from whatever bundles the loader currently holds, and holds back sprite atlas
 * requests until the bundles are ready. Get scans the loader's bundle map and uses the first
 * bundle that contains the asset name. Unity raises atlas requests that can arrive before loading
 * finishes; these are queued by tag, and ResolveLateBoundAtlases answers them once the bundles are
 * in.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.U2D;
using AssetBundleManagement.Exceptions;

namespace AssetBundleManagement
{
	public class AssetVendor
	{
		private readonly AssetLoader m_assetLoader;

		/// <summary>
		/// Pending atlas callbacks keyed by tag; only the first callback for each tag is kept.
		/// </summary>
		private Dictionary<string, System.Action<SpriteAtlas>> m_atlasCallbackMap;

		public AssetVendor(AssetLoader a_assetLoader)
		{
			m_assetLoader = a_assetLoader;
			m_atlasCallbackMap = new Dictionary<string, System.Action<SpriteAtlas>>();
			// Unity raises this event when a sprite refers to an atlas that is not loaded yet;
			// AtlasRequestHandler queues the request.
			SpriteAtlasManager.atlasRequested += AtlasRequestHandler;
		}

		public T Get<T>(string a_assetName) where T : Object
		{
			AssetBundle parentBundle = GetContainingBundleForAsset(a_assetName);
			// No loaded bundle holds the name, so the exception reports both the asset name and
			// the requested type.
			if (parentBundle == null)
			{
				throw new AssetNotFoundException(a_assetName, typeof (T));
			}

			T t = parentBundle.LoadAsset<T>(a_assetName);
			return t;
		}

		private AssetBundle GetContainingBundleForAsset(string a_assetName)
		{
			var assetBundles = m_assetLoader.GetCurrentLoadedAssetBundles();
			foreach (KeyValuePair<string, AssetBundle> assetBundle in assetBundles)
			{
				if (assetBundle.Value.Contains(a_assetName))
				{
					return assetBundle.Value;
				}
			}

			return null;
		}

		public void ResolveLateBoundAtlases()
		{
			foreach (KeyValuePair<string, System.Action<SpriteAtlas>> kvp in m_atlasCallbackMap)
			{
				// Get throws AssetNotFoundException when a tag is in no loaded bundle, so call
				// this only after the needed bundles have loaded.
				var atlas = Get<SpriteAtlas>(kvp.Key);
				kvp.Value.Invoke(atlas);
			}

			// The map is emptied after the loop so each queued request is answered once.
			m_atlasCallbackMap = new Dictionary<string, System.Action<SpriteAtlas>>();
		}

		private void AtlasRequestHandler(string a_tag, System.Action<SpriteAtlas> a_action)
		{
			if (!m_atlasCallbackMap.ContainsKey(a_tag))
			{
				m_atlasCallbackMap.Add(a_tag, a_action);
			}
		}
	}
}
