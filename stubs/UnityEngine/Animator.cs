// Stand-in for Unity's UnityEngine.Animator: keeps its parameters and the state it was told to play; its controller's graph is not rebuilt, so triggers move it nowhere.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        internal readonly Dictionary<int, object> m_parameters = new Dictionary<int, object>();

        /// <summary>The state machine behaviours of the controller.</summary>
        internal readonly List<StateMachineBehaviour> m_behaviours = new List<StateMachineBehaviour>();

        int m_stateHash;

        public static int StringToHash(string name)
        {
            return name.GetHashCode();
        }

        public void SetTrigger(int id)
        {
            m_parameters[id] = true;
        }

        public void SetTrigger(string name)
        {
            SetTrigger(StringToHash(name));
        }

        public void ResetTrigger(int id)
        {
            m_parameters[id] = false;
        }

        public void SetBool(int id, bool value)
        {
            m_parameters[id] = value;
        }

        public void SetBool(string name, bool value)
        {
            SetBool(StringToHash(name), value);
        }

        public void Play(int stateNameHash)
        {
            m_stateHash = stateNameHash;
        }

        public void Play(int stateNameHash, int layer, float normalizedTime)
        {
            m_stateHash = stateNameHash;
        }

        /// <summary>Back to the defaults: no parameters set, no state played.</summary>
        public void Rebind()
        {
            m_parameters.Clear();
            m_stateHash = 0;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo(m_stateHash);
        }

        /// <summary>The controller's behaviour of type T; the first call adds one if it has none.</summary>
        public T GetBehaviour<T>() where T : StateMachineBehaviour
        {
            var temp_behaviour = m_behaviours.OfType<T>().FirstOrDefault();
            if (temp_behaviour == null)
            {
                temp_behaviour = ScriptableObject.CreateInstance<T>();
                m_behaviours.Add(temp_behaviour);
            }
            return temp_behaviour;
        }
    }
}
