using System.Collections.Generic;
using UnityEngine;

namespace Host
{
    /// <summary>
    /// What a scene's animation clip does that the game relies on: when the animator leaves the
    /// state the clip plays in, the objects the clip shows or hides are shown or hidden, and its
    /// animation event (a public method of a component) is called. The animation itself is not
    /// played; a disabled animator plays nothing. A looping state plays again while its bool holds.
    /// </summary>
    internal class SceneClipEvent : StateMachineBehaviour
    {
        public Component m_target;
        public string m_method;
        public List<GameObject> m_shown = new List<GameObject>();
        public List<GameObject> m_hidden = new List<GameObject>();
        /// <summary>The bool (true in the controller) a looping state plays again while it holds.</summary>
        public string m_loopWhile;

        public override void OnStateExit(Animator a_animator, AnimatorStateInfo a_stateInfo, int a_layerIndex)
        {
            if (!m_target || !a_animator.isActiveAndEnabled) return;
            m_shown.ForEach(o => o.SetActive(true));
            m_hidden.ForEach(o => o.SetActive(false));
            try
            {
                var temp_call = m_method == null ? null : m_method.Split('(', ')');
                if (temp_call != null) m_target.GetType().GetMethod(temp_call[0]).Invoke(m_target, temp_call.Length > 1 ? new object[] { int.Parse(temp_call[1]) } : null);
            }
            catch (System.Reflection.TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
            bool temp_loop;
            if (m_loopWhile != null && (!a_animator.m_bools.TryGetValue(Animator.StringToHash(m_loopWhile), out temp_loop) || temp_loop))
            {
                a_animator.Play(a_stateInfo.shortNameHash);
            }
        }
    }
}
