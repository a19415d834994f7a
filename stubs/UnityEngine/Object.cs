// Stand-in for Unity's UnityEngine.Object: names, instantiation by cloning, destruction at the end
// of the frame, FindObjectOfType, DontDestroyOnLoad, and `== null` true for a destroyed object.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool m_destroyed;

        public virtual string name { get; set; } = "";

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override bool Equals(object other)
        {
            var temp_other = other as Object;
            if (other != null && ReferenceEquals(temp_other, null)) return false;
            return this == temp_other;
        }

        static bool IsAlive(Object a_object)
        {
            return !ReferenceEquals(a_object, null) && !a_object.m_destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            return ReferenceEquals(a, b) || !IsAlive(a) && !IsAlive(b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object a_object)
        {
            return IsAlive(a_object);
        }

        #region instantiate
        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Cloner.Clone(original, null, false, Vector3.zero, Quaternion.identity);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return (T)Cloner.Clone(original, parent, false, Vector3.zero, Quaternion.identity);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)Cloner.Clone(original, null, true, position, rotation);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            return (T)Cloner.Clone(original, parent, true, position, rotation);
        }
        #endregion

        #region destroy
        /// <summary>Destroys at the end of the frame.</summary>
        public static void Destroy(Object obj)
        {
            if (IsAlive(obj)) Engine.QueueDestroy(obj);
        }

        public static void DestroyImmediate(Object obj)
        {
            if (IsAlive(obj)) obj.DestroyNow();
        }

        internal virtual void DestroyNow()
        {
            m_destroyed = true;
        }
        #endregion

        #region find
        public static T FindObjectOfType<T>() where T : Object
        {
            return (T)FindObjectOfType(typeof(T));
        }

        public static Object FindObjectOfType(Type type)
        {
            return FindObjectsOfType(type).FirstOrDefault();
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return FindObjectsOfType(typeof(T)).Cast<T>().ToArray();
        }

        public static Object[] FindObjectsOfType(Type type)
        {
            var temp_found = new List<Object>();
            foreach (var temp_gameObject in Engine.AllGameObjects())
            {
                if (!temp_gameObject.activeInHierarchy) continue;
                if (type.IsAssignableFrom(typeof(GameObject))) temp_found.Add(temp_gameObject);
                foreach (var temp_component in temp_gameObject.m_components)
                {
                    if (!type.IsInstanceOfType(temp_component)) continue;
                    var temp_behaviour = temp_component as Behaviour;
                    if (temp_behaviour != null && !temp_behaviour.enabled) continue;
                    temp_found.Add(temp_component);
                }
            }
            return temp_found.ToArray();
        }

        public static void DontDestroyOnLoad(Object target)
        {
            var temp_gameObject = target as GameObject ?? (target as Component)?.gameObject;
            // A component's object is moved by way of its root here, and so is a child object's
            // root, with no warning; Unity logs a warning and leaves the object to be unloaded
            // when it is not a root object or a component on one.
            if (temp_gameObject != null) temp_gameObject.transform.root.gameObject.m_scene = SceneManagement.Scene.DontDestroyOnLoad;
        }
        #endregion
    }
}
