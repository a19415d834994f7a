// Stand-in for Unity's UnityEngine.AssetBundle: a bundle is a text file (under
// StreamingAssets/AssetBundles, or the same file served over HTTP) naming one asset per line;
// LoadAsset gives a blank placeholder of the asked type with that name (art is not rebuilt).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AssetBundle : Object
    {
        readonly List<string> m_assetNames;
        readonly Dictionary<string, Object> m_loaded = new Dictionary<string, Object>();

        internal AssetBundle(string a_name, string a_text)
        {
            name = a_name;
            m_assetNames = a_text.Split('\n').Select(l => l.Trim()).Where(l => l.Length > 0).ToList();
        }

        /// <summary>Asset names match without regard to case, as in Unity.</summary>
        public bool Contains(string name)
        {
            return m_assetNames.Any(n => string.Equals(n, name, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>The same placeholder each time for a name and type; null for a name not in the bundle.</summary>
        public T LoadAsset<T>(string name) where T : Object
        {
            if (!Contains(name)) return null;
            var temp_key = typeof(T).FullName + "/" + name.ToLowerInvariant();
            Object temp_asset;
            if (!m_loaded.TryGetValue(temp_key, out temp_asset) || !temp_asset)
            {
                temp_asset = (T)Activator.CreateInstance(typeof(T), true);
                temp_asset.name = name;
                m_loaded[temp_key] = temp_asset;
            }
            return (T)temp_asset;
        }

        /// <summary>Frees the bundle; with true, the assets loaded from it are destroyed too.</summary>
        public void Unload(bool unloadAllLoadedObjects)
        {
            if (unloadAllLoadedObjects)
            {
                foreach (var temp_asset in m_loaded.Values) DestroyImmediate(temp_asset);
            }
            m_loaded.Clear();
            DestroyImmediate(this);
        }
    }
}
