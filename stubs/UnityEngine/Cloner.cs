// Stand-in for Unity's instantiation: clones a game object's whole hierarchy with copies of its
// components' serialized fields (a stand-in component's whole state); references to objects
// inside the original point at the clone's own objects. Awake and OnEnable run when it is done.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Cloner
    {
        const BindingFlags c_fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        public static Object Clone(Object a_original, Transform a_parent, bool a_placed, Vector3 a_position, Quaternion a_rotation)
        {
            var temp_map = new Dictionary<Object, Object>();
            var temp_rootOriginal = a_original as GameObject ?? (a_original as Component)?.gameObject;
            if (temp_rootOriginal == null)
            {
                var temp_copy = (Object)Activator.CreateInstance(a_original.GetType(), true);
                CopyFields(a_original, temp_copy, temp_map);
                temp_copy.name = a_original.name + "(Clone)";
                return temp_copy;
            }
            Engine.BeginDefer();
            try
            {
                var temp_root = CreateHierarchy(temp_rootOriginal, temp_map);
                temp_root.name = temp_rootOriginal.name + "(Clone)";
                foreach (var temp_pair in temp_map.ToList())
                {
                    if (temp_pair.Key is Transform || temp_pair.Key is GameObject) continue;
                    CopyFields(temp_pair.Key, temp_pair.Value, temp_map);
                }
                if (a_parent != null) temp_root.transform.SetParent(a_parent, false);
                if (a_placed)
                {
                    temp_root.transform.position = a_position;
                    temp_root.transform.rotation = a_rotation;
                }
                return temp_map[a_original];
            }
            finally
            {
                Engine.EndDefer();
            }
        }

        static GameObject CreateHierarchy(GameObject a_original, Dictionary<Object, Object> a_map)
        {
            var temp_clone = new GameObject(a_original.name);
            a_map[a_original] = temp_clone;
            temp_clone.tag = a_original.tag;
            temp_clone.layer = a_original.layer;
            temp_clone.SetActive(a_original.activeSelf);
            var temp_transform = a_original.transform;
            if (temp_transform is RectTransform)
            {
                var temp_rect = (RectTransform)temp_transform;
                var temp_rectClone = (RectTransform)temp_clone.AddComponent(typeof(RectTransform));
                temp_rectClone.anchorMin = temp_rect.anchorMin;
                temp_rectClone.anchorMax = temp_rect.anchorMax;
                temp_rectClone.pivot = temp_rect.pivot;
                temp_rectClone.sizeDelta = temp_rect.sizeDelta;
            }
            temp_clone.transform.localPosition = temp_transform.localPosition;
            temp_clone.transform.localRotation = temp_transform.localRotation;
            temp_clone.transform.localScale = temp_transform.localScale;
            a_map[temp_transform] = temp_clone.transform;
            foreach (var temp_component in a_original.m_components)
            {
                a_map[temp_component] = temp_clone.AddComponent(temp_component.GetType());
            }
            foreach (var temp_child in temp_transform.Children().ToList())
            {
                CreateHierarchy(temp_child.gameObject, a_map).transform.SetParent(temp_clone.transform, false);
            }
            return temp_clone;
        }

        /// <summary>
        /// Copies the state: a game script's serialized fields, or every field of a stand-in's own
        /// type, below the object model's bases.
        /// </summary>
        static void CopyFields(object a_from, object a_to, Dictionary<Object, Object> a_map, int a_depth = 0)
        {
            bool temp_standIn = a_from.GetType().Assembly == typeof(Object).Assembly;
            for (var temp_type = a_from.GetType(); temp_type != null && temp_type != typeof(object); temp_type = temp_type.BaseType)
            {
                if (temp_type == typeof(Object) || temp_type == typeof(Component) || temp_type == typeof(MonoBehaviour)) continue;
                foreach (var temp_field in temp_type.GetFields(c_fields))
                {
                    if (temp_field.IsLiteral || temp_field.IsInitOnly && !temp_standIn) continue;
                    if (!temp_standIn && temp_type != typeof(Behaviour) && !JsonUtility.IsSerialized(temp_field)) continue;
                    temp_field.SetValue(a_to, CopyValue(temp_field.GetValue(a_from), a_map, a_depth));
                }
            }
        }

        static object CopyValue(object a_value, Dictionary<Object, Object> a_map, int a_depth)
        {
            if (a_value == null) return null;
            var temp_type = a_value.GetType();
            var temp_object = a_value as Object;
            if (temp_object != null)
            {
                Object temp_mapped;
                return a_map.TryGetValue(temp_object, out temp_mapped) ? temp_mapped : temp_object;
            }
            if (temp_type.IsPrimitive || temp_type.IsEnum || a_value is string || a_depth > 10) return a_value;
            if (a_value is Delegate) return null;
            // Every type in UnityEngine.Events, or derived directly from one, is replaced by a
            // fresh empty instance, so the clone loses any listeners the original held; Unity
            // instead copies the persistent listeners set in the inspector.
            if (temp_type.Namespace == "UnityEngine.Events" || temp_type.BaseType != null && temp_type.BaseType.Namespace == "UnityEngine.Events") return Activator.CreateInstance(temp_type, true);
            var temp_array = a_value as Array;
            if (temp_array != null)
            {
                var temp_copy = Array.CreateInstance(temp_type.GetElementType(), temp_array.Length);
                for (int i = 0; i < temp_array.Length; i++) temp_copy.SetValue(CopyValue(temp_array.GetValue(i), a_map, a_depth + 1), i);
                return temp_copy;
            }
            var temp_list = a_value as IList;
            if (temp_list != null && temp_type.IsGenericType)
            {
                var temp_copy = (IList)Activator.CreateInstance(temp_type);
                foreach (var temp_item in temp_list) temp_copy.Add(CopyValue(temp_item, a_map, a_depth + 1));
                return temp_copy;
            }
            // An object of a non-serializable class is returned as is, so the original and the
            // clone share it; for a game script's field of such a type, Unity does not serialize
            // it and leaves the clone's field at its own initial value.
            if (temp_type.IsValueType || !temp_type.IsSerializable) return a_value;
            var temp_clone = Activator.CreateInstance(temp_type, true);
            CopyFields(a_value, temp_clone, a_map, a_depth + 1);
            return temp_clone;
        }
    }
}
