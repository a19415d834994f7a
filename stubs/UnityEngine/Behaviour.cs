// Stand-in for Unity's UnityEngine.Behaviour: a component that can be enabled and disabled.
namespace UnityEngine
{
    public class Behaviour : Component
    {
        bool m_enabled = true;

        public bool enabled
        {
            get { return m_enabled; }
            set
            {
                if (m_enabled == value) return;
                var temp_wasActive = isActiveAndEnabled;
                m_enabled = value;
                var temp_behaviour = this as MonoBehaviour;
                if (temp_behaviour != null) Engine.EnabledChanged(temp_behaviour, temp_wasActive);
            }
        }

        public bool isActiveAndEnabled
        {
            get { return m_enabled && !m_destroyed && gameObject != null && gameObject.activeInHierarchy; }
        }
    }
}
