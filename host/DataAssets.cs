using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Host
{
    /// <summary>
    /// The project's assets: data assets (ScriptableObjects) read from Data/&lt;Type&gt;.json, or
    /// Data/&lt;Type&gt;/&lt;name&gt;.json where a type has several, one instance each as in Unity;
    /// text assets from the files under Data/; prefabs from the scene being built; and blank
    /// placeholders for art. JsonUtility resolves the asset names in the data through it.
    /// </summary>
    internal static class DataAssets
    {
        static readonly Dictionary<string, Object> s_loaded = new Dictionary<string, Object>();

        /// <summary>The prefabs of the scene being built, by name.</summary>
        public static readonly Dictionary<string, GameObject> Prefabs = new Dictionary<string, GameObject>();

        public static string Folder
        {
            get { return Path.Combine(AppContext.BaseDirectory, "Data"); }
        }

        /// <summary>Forgets the loaded assets (a new launch reads them afresh).</summary>
        public static void Reset()
        {
            s_loaded.Clear();
            Prefabs.Clear();
            JsonUtility.AssetResolver = Resolve;
        }

        public static ScriptableObject Load(Type a_type, string a_name)
        {
            var temp_file = a_name == null ? null : Path.Combine(Folder, a_type.Name, a_name + ".json");
            if (temp_file == null || !File.Exists(temp_file))
            {
                temp_file = Path.Combine(Folder, a_type.Name + ".json");
                a_name = null;
            }
            var temp_key = a_type.FullName + "/" + a_name;
            Object temp_asset;
            if (s_loaded.TryGetValue(temp_key, out temp_asset)) return (ScriptableObject)temp_asset;
            var temp_data = ScriptableObject.CreateInstance(a_type);
            temp_data.name = a_name ?? a_type.Name;
            s_loaded[temp_key] = temp_data;
            if (File.Exists(temp_file)) JsonUtility.FromJsonOverwrite(File.ReadAllText(temp_file), temp_data);
            return temp_data;
        }

        /// <summary>A blank asset of that type and name (art is not rebuilt); the same one each time.</summary>
        public static Object Placeholder(Type a_type, string a_name)
        {
            var temp_key = a_type.FullName + "/" + a_name;
            Object temp_asset;
            if (!s_loaded.TryGetValue(temp_key, out temp_asset))
            {
                temp_asset = (Object)Activator.CreateInstance(a_type, true);
                temp_asset.name = a_name;
                s_loaded[temp_key] = temp_asset;
            }
            return temp_asset;
        }

        static Object Resolve(Type a_type, string a_name)
        {
            if (typeof(ScriptableObject).IsAssignableFrom(a_type)) return Load(a_type, a_name);
            if (a_type == typeof(TextAsset))
            {
                var temp_file = Directory.GetFiles(Folder, a_name + ".*", SearchOption.AllDirectories).First();
                return new TextAsset(File.ReadAllText(temp_file)) { name = a_name };
            }
            if (a_type == typeof(GameObject) || typeof(Component).IsAssignableFrom(a_type))
            {
                GameObject temp_prefab;
                if (!Prefabs.TryGetValue(a_name, out temp_prefab)) return null;
                return a_type == typeof(GameObject) ? (Object)temp_prefab : temp_prefab.GetComponent(a_type);
            }
            return Placeholder(a_type, a_name);
        }
    }
}
