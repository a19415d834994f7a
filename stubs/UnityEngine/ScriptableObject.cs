// Stand-in for Unity's UnityEngine.ScriptableObject: a data asset; CreateInstance calls its Awake
// and OnEnable as Unity does.
using System;
using System.Reflection;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            return (T)CreateInstance(typeof(T));
        }

        public static ScriptableObject CreateInstance(Type type)
        {
            var temp_asset = (ScriptableObject)Activator.CreateInstance(type, true);
            temp_asset.name = "";
            foreach (var temp_message in new[] { "Awake", "OnEnable" })
            {
                var temp_method = type.GetMethod(temp_message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
                if (temp_method != null) temp_method.Invoke(temp_asset, null);
            }
            return temp_asset;
        }
    }
}
