// Stand-in for Unity's UnityEngine.Component: the part of a game object that scripts derive from.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Component : Object
    {
        GameObject m_gameObject;

        internal void Attach(GameObject a_gameObject)
        {
            m_gameObject = a_gameObject;
        }

        public GameObject gameObject
        {
            get { return m_gameObject; }
        }

        public Transform transform
        {
            get { return m_gameObject == null ? null : m_gameObject.transform; }
        }

        public override string name
        {
            get { return m_gameObject == null ? base.name : m_gameObject.name; }
            set { if (m_gameObject == null) base.name = value; else m_gameObject.name = value; }
        }

        public string tag
        {
            get { return m_gameObject.tag; }
            set { m_gameObject.tag = value; }
        }

        /// <summary>
        /// This stub only compares the strings, so a tag that is not defined gives false; Unity
        /// throws for an undefined tag.
        /// </summary>
        public bool CompareTag(string a_tag)
        {
            return m_gameObject.tag == a_tag;
        }

        public T GetComponent<T>()
        {
            return m_gameObject.GetComponent<T>();
        }

        public Component GetComponent(Type type)
        {
            return m_gameObject.GetComponent(type);
        }

        public T[] GetComponents<T>()
        {
            return m_gameObject.GetComponents<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return m_gameObject.GetComponentInChildren<T>();
        }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            return m_gameObject.GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
        }

        public T[] GetComponentsInChildren<T>()
        {
            return m_gameObject.GetComponentsInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            return m_gameObject.GetComponentsInChildren<T>(includeInactive);
        }

        public void GetComponentsInChildren<T>(bool includeInactive, List<T> result)
        {
            result.Clear();
            result.AddRange(m_gameObject.GetComponentsInChildren<T>(includeInactive));
        }

        public T GetComponentInParent<T>()
        {
            for (var temp_transform = transform; temp_transform != null; temp_transform = temp_transform.parent)
            {
                if (!temp_transform.gameObject.activeInHierarchy) continue;
                var temp_found = temp_transform.GetComponent<T>();
                if (temp_found != null) return temp_found;
            }
            return default(T);
        }

        internal override void DestroyNow()
        {
            if (m_destroyed) return;
            var temp_behaviour = this as MonoBehaviour;
            if (temp_behaviour != null) Engine.BehaviourDestroyed(temp_behaviour);
            if (m_gameObject != null) m_gameObject.m_components.Remove(this);
            base.DestroyNow();
        }
    }
}
