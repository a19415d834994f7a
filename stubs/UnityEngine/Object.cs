// Stand-in for Unity's UnityEngine.Object: names, instantiation by cloning, destruction at the end
// of the frame, FindObjectOfType, DontDestroyOnLoad, and `== null` true for a destroyed object.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        static int s_nextInstanceId = 1;
        readonly int m_instanceId = s_nextInstanceId++;
        internal bool m_destroyed;
        string m_name = "";

        public virtual string name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        public int GetInstanceID()
        {
            return m_instanceId;
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        public override int GetHashCode()
        {
            return m_instanceId;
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
            if (ReferenceEquals(a, b)) return true;
            if (!IsAlive(a) && !IsAlive(b)) return true;
            return false;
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
        public static Object Instantiate(Object original)
        {
            return Cloner.Clone(original, null, false, Vector3.zero, Quaternion.identity, true);
        }

        public static Object Instantiate(Object original, Transform parent)
        {
            return Cloner.Clone(original, parent, false, Vector3.zero, Quaternion.identity, false);
        }

        public static Object Instantiate(Object original, Transform parent, bool instantiateInWorldSpace)
        {
            return Cloner.Clone(original, parent, false, Vector3.zero, Quaternion.identity, instantiateInWorldSpace);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Cloner.Clone(original, null, true, position, rotation, true);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent)
        {
            return Cloner.Clone(original, parent, true, position, rotation, true);
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Instantiate((Object)original);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return (T)Instantiate((Object)original, parent);
        }

        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
        {
            return (T)Instantiate((Object)original, parent, worldPositionStays);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)Instantiate((Object)original, position, rotation);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            return (T)Instantiate((Object)original, position, rotation, parent);
        }
        #endregion

        #region destroy
        public static void Destroy(Object obj)
        {
            Destroy(obj, 0f);
        }

        public static void Destroy(Object obj, float t)
        {
            if (!IsAlive(obj)) return;
            Engine.QueueDestroy(obj, t);
        }

        public static void DestroyImmediate(Object obj)
        {
            DestroyImmediate(obj, false);
        }

        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets)
        {
            if (!IsAlive(obj)) return;
            obj.DestroyNow();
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
            if (temp_gameObject != null) temp_gameObject.transform.root.gameObject.m_scene = SceneManagement.Scene.DontDestroyOnLoad;
        }
        #endregion
    }
}
