// Stand-in for Unity's UnityEngine.Animator: keeps the state it was told to play. Its controller's
// graph is not rebuilt, so parameters lead nowhere: a trigger or Play enters the state of that
// name, whose animation ends at once, so the next frame leaves it and tells the state's behaviours.
// Bools set are kept until Rebind, for the host's looping states.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        /// <summary>The state machine behaviours of the controller, with the state each is on.</summary>
        readonly List<KeyValuePair<int, StateMachineBehaviour>> m_behaviours = new List<KeyValuePair<int, StateMachineBehaviour>>();

        /// <summary>The bool parameters set since the last Rebind (the controller's defaults hold for the others).</summary>
        internal readonly Dictionary<int, bool> m_bools = new Dictionary<int, bool>();

        int m_stateHash;

        public static int StringToHash(string name)
        {
            return name.GetHashCode();
        }

        public void SetTrigger(int id)
        {
            Enter(id);
        }

        /// <summary>Puts a behaviour on the controller's state of that name (the host builds it).</summary>
        internal void AddBehaviour(string a_stateName, StateMachineBehaviour a_behaviour)
        {
            m_behaviours.Add(new KeyValuePair<int, StateMachineBehaviour>(StringToHash(a_stateName), a_behaviour));
        }

        void Enter(int a_stateHash)
        {
            m_stateHash = a_stateHash;
            Engine.RunNextFrame(() =>
            {
                if (!isActiveAndEnabled) return;
                foreach (var temp_pair in m_behaviours.ToList())
                {
                    if (temp_pair.Key == a_stateHash) temp_pair.Value.OnStateExit(this, new AnimatorStateInfo(a_stateHash), 0);
                }
            });
        }

        public void SetTrigger(string name)
        {
            SetTrigger(StringToHash(name));
        }

        public void ResetTrigger(int id)
        {
        }

        public void SetBool(int id, bool value)
        {
            m_bools[id] = value;
        }

        public void SetBool(string name, bool value)
        {
            SetBool(StringToHash(name), value);
        }

        public void Play(int stateNameHash)
        {
            Enter(stateNameHash);
        }

        public void Play(int stateNameHash, int layer, float normalizedTime)
        {
            Enter(stateNameHash);
        }

        /// <summary>Back to the default: no state played.</summary>
        public void Rebind()
        {
            m_stateHash = 0;
            m_bools.Clear();
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo(m_stateHash);
        }

        public T GetBehaviour<T>() where T : StateMachineBehaviour
        {
            return m_behaviours.Select(p => p.Value).OfType<T>().FirstOrDefault();
        }
    }
}
