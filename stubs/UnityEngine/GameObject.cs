// Stand-in for Unity's UnityEngine.GameObject: components, activity in the hierarchy, tag and
// layer.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_components = new List<Component>();
        internal SceneManagement.Scene m_scene;
        bool m_activeSelf = true;
        Transform m_transform;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name) : this(name, new Type[0])
        {
        }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            m_scene = SceneManagement.SceneManager.GetActiveScene();
            bool temp_isRect = components.Contains(typeof(RectTransform));
            m_transform = temp_isRect ? new RectTransform() : new Transform();
            m_transform.Attach(this);
            Engine.Register(this);
            foreach (var temp_type in components)
            {
                if (temp_type != typeof(RectTransform) && temp_type != typeof(Transform)) AddComponent(temp_type);
            }
        }

        public Transform transform
        {
            get { return m_transform; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public string tag { get; set; } = "Untagged";

        public int layer { get; set; }

        public bool activeSelf
        {
            get { return m_activeSelf; }
        }

        public bool activeInHierarchy
        {
            get
            {
                if (m_destroyed || !m_activeSelf) return false;
                var temp_parent = m_transform.parent;
                return temp_parent == null || temp_parent.gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            if (m_activeSelf == value) return;
            var temp_before = Engine.ActiveBehaviours(this);
            m_activeSelf = value;
            Engine.ApplyActivation(this, temp_before);
        }

        #region components
        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            if (componentType == typeof(RectTransform) || componentType == typeof(Transform))
            {
                if (!componentType.IsInstanceOfType(m_transform)) ReplaceTransform(new RectTransform());
                return m_transform;
            }
            foreach (RequireComponent temp_required in componentType.GetCustomAttributes(typeof(RequireComponent), true))
            {
                foreach (var temp_type in new[] { temp_required.m_Type0, temp_required.m_Type1 })
                {
                    if (temp_type != null && GetComponent(temp_type) == null) AddComponent(temp_type);
                }
            }
            var temp_component = (Component)Activator.CreateInstance(componentType, true);
            temp_component.Attach(this);
            m_components.Add(temp_component);
            Engine.ComponentAdded(temp_component);
            return temp_component;
        }

        void ReplaceTransform(Transform a_new)
        {
            var temp_old = m_transform;
            m_transform = a_new;
            a_new.Attach(this);
            a_new.TakeOver(temp_old);
        }

        internal IEnumerable<Component> AllComponents()
        {
            yield return m_transform;
            foreach (var temp_component in m_components) yield return temp_component;
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            return AllComponents().FirstOrDefault(c => type.IsInstanceOfType(c) && !c.m_destroyed);
        }

        public T[] GetComponents<T>()
        {
            return AllComponents().Where(c => c is T && !c.m_destroyed).Cast<T>().ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            return GetComponentsInChildren<T>(false).FirstOrDefault();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var temp_found = new List<T>();
            CollectInChildren(this, includeInactive, temp_found);
            return temp_found.ToArray();
        }

        static void CollectInChildren<T>(GameObject a_gameObject, bool a_includeInactive, List<T> a_found)
        {
            if (!a_includeInactive && !a_gameObject.activeInHierarchy) return;
            a_found.AddRange(a_gameObject.GetComponents<T>());
            foreach (var temp_child in a_gameObject.transform.Children())
            {
                CollectInChildren(temp_child.gameObject, a_includeInactive, a_found);
            }
        }
        #endregion

        /// <summary>A cube: a mesh filter, its renderer and a box collider.</summary>
        public static GameObject CreatePrimitive(PrimitiveType type)
        {
            // Every PrimitiveType gets the cube's box collider here, unlike Unity, which gives a
            // sphere a SphereCollider and a capsule a CapsuleCollider.
            return new GameObject(type.ToString(), typeof(MeshFilter), typeof(MeshRenderer), typeof(BoxCollider));
        }

        internal override void DestroyNow()
        {
            if (m_destroyed) return;
            var temp_before = Engine.ActiveBehaviours(this);
            m_activeSelf = false;
            Engine.Deactivate(temp_before);
            foreach (var temp_child in m_transform.Children().ToList()) temp_child.gameObject.DestroyNow();
            foreach (var temp_component in m_components.ToList()) temp_component.DestroyNow();
            m_transform.SetParent(null, false);
            m_transform.m_destroyed = true;
            base.DestroyNow();
            Engine.Unregister(this);
        }
    }
}
