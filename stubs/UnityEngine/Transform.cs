// Stand-in for Unity's UnityEngine.Transform: parent and child order, local and world position,
// rotation and scale with real math.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        Transform m_parent;
        readonly List<Transform> m_children = new List<Transform>();
        Vector3 m_localPosition = Vector3.zero;
        Quaternion m_localRotation = Quaternion.identity;
        Vector3 m_localScale = Vector3.one;

        internal List<Transform> Children()
        {
            return m_children;
        }

        /// <summary>
        /// Moves another transform's place in the hierarchy and its values onto this one (used
        /// when a game object's Transform is replaced by a RectTransform).
        /// </summary>
        internal virtual void TakeOver(Transform a_old)
        {
            m_localPosition = a_old.m_localPosition;
            m_localRotation = a_old.m_localRotation;
            m_localScale = a_old.m_localScale;
            foreach (var temp_child in a_old.m_children) temp_child.m_parent = this;
            m_children.AddRange(a_old.m_children);
            a_old.m_children.Clear();
            m_parent = a_old.m_parent;
            if (m_parent != null) m_parent.m_children[m_parent.m_children.IndexOf(a_old)] = this;
            a_old.m_parent = null;
        }

        #region hierarchy
        public Transform parent
        {
            get { return m_parent; }
            set { SetParent(value, true); }
        }

        public Transform root
        {
            get { return m_parent == null ? this : m_parent.root; }
        }

        public int childCount
        {
            get { return m_children.Count; }
        }

        public void SetParent(Transform p)
        {
            SetParent(p, true);
        }

        public void SetParent(Transform a_parent, bool worldPositionStays)
        {
            // No check here stops a_parent from being this transform or one of its descendants,
            // which would make a loop in the hierarchy; Unity refuses such a parent.
            if (a_parent == m_parent) return;
            var temp_position = position;
            var temp_rotation = rotation;
            var temp_scale = lossyScale;
            var temp_before = Engine.ActiveBehaviours(gameObject);
            if (m_parent != null) m_parent.m_children.Remove(this);
            m_parent = a_parent;
            if (a_parent != null)
            {
                a_parent.m_children.Add(this);
                gameObject.m_scene = a_parent.gameObject.m_scene;
            }
            if (worldPositionStays)
            {
                position = temp_position;
                rotation = temp_rotation;
                var temp_parentScale = a_parent == null ? Vector3.one : a_parent.lossyScale;
                m_localScale = new Vector3(Divide(temp_scale.x, temp_parentScale.x), Divide(temp_scale.y, temp_parentScale.y), Divide(temp_scale.z, temp_parentScale.z));
            }
            Engine.ApplyActivation(gameObject, temp_before);
        }

        static float Divide(float a, float b)
        {
            return b == 0f ? a : a / b;
        }

        public Transform GetChild(int index)
        {
            // An index outside 0 to childCount - 1 throws the list's ArgumentOutOfRangeException
            // in this stub, where Unity throws a UnityException.
            return m_children[index];
        }

        public void SetSiblingIndex(int index)
        {
            // A transform without a parent keeps its place in this stub, while Unity reorders it
            // among the scene's root objects.
            if (m_parent == null) return;
            m_parent.m_children.Remove(this);
            m_parent.m_children.Insert(Mathf.Clamp(index, 0, m_parent.m_children.Count), this);
        }

        public void SetAsLastSibling()
        {
            SetSiblingIndex(int.MaxValue);
        }

        public Transform Find(string n)
        {
            var temp_parts = n.Split(new[] { '/' }, 2);
            foreach (var temp_child in m_children)
            {
                if (temp_child.name != temp_parts[0]) continue;
                if (temp_parts.Length == 1) return temp_child;
                var temp_found = temp_child.Find(temp_parts[1]);
                if (temp_found != null) return temp_found;
            }
            return null;
        }

        public IEnumerator GetEnumerator()
        {
            return new List<Transform>(m_children).GetEnumerator();
        }
        #endregion

        #region position, rotation and scale
        public Vector3 localPosition
        {
            get { return m_localPosition; }
            set { m_localPosition = value; }
        }

        public Quaternion localRotation
        {
            get { return m_localRotation; }
            set { m_localRotation = value; }
        }

        public Vector3 localScale
        {
            get { return m_localScale; }
            set { m_localScale = value; }
        }

        public Vector3 position
        {
            get { return m_parent == null ? m_localPosition : m_parent.TransformPoint(m_localPosition); }
            set { m_localPosition = m_parent == null ? value : m_parent.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return m_parent == null ? m_localRotation : m_parent.rotation * m_localRotation; }
            set { m_localRotation = m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value; }
        }

        public Vector3 lossyScale
        {
            get { return m_parent == null ? m_localScale : Vector3.Scale(m_parent.lossyScale, m_localScale); }
        }

        public Vector3 up
        {
            get { return rotation * Vector3.up; }
        }

        public Vector3 forward
        {
            get { return rotation * Vector3.forward; }
        }

        public Vector3 TransformPoint(Vector3 a_position)
        {
            return position + rotation * Vector3.Scale(lossyScale, a_position);
        }

        public Vector3 InverseTransformPoint(Vector3 a_position)
        {
            var temp_local = Quaternion.Inverse(rotation) * (a_position - position);
            var temp_scale = lossyScale;
            return new Vector3(Divide(temp_local.x, temp_scale.x), Divide(temp_local.y, temp_scale.y), Divide(temp_local.z, temp_scale.z));
        }

        public void Rotate(Vector3 axis, float angle)
        {
            m_localRotation = m_localRotation * Quaternion.AngleAxis(angle, axis);
        }
        #endregion
    }
}
