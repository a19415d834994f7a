// Stand-in for Unity's UnityEngine.LayerMask: layer bits by the names the project gives its layers.
using System;

namespace UnityEngine
{
    public struct LayerMask
    {
        /// <summary>
        /// The project's layer names by index: Unity's built-in ones, and the game's "Road" on 13,
        /// the layer its bridge planks (tagged Ground) are put on.
        /// </summary>
        internal static readonly string[] s_names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "", "", "", "", "", "Road" };

        public static int NameToLayer(string layerName)
        {
            return Array.IndexOf(s_names, layerName);
        }

        public static int GetMask(params string[] layerNames)
        {
            int temp_mask = 0;
            foreach (var temp_name in layerNames)
            {
                int temp_layer = Array.IndexOf(s_names, temp_name);
                if (temp_layer >= 0) temp_mask |= 1 << temp_layer;
            }
            return temp_mask;
        }
    }
}
