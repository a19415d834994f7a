using UnityEngine;

namespace Host
{
    /// <summary>
    /// An animator's entry state: the scene's controller plays it each time the object is enabled.
    /// </summary>
    internal class SceneAnimatorEntry : MonoBehaviour
    {
        public Animator m_animator;
        public string m_state;

        private void OnEnable()
        {
            m_animator.Play(Animator.StringToHash(m_state));
        }
    }
}
