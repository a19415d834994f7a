// Stand-in for Unity's UnityEngine.StateMachineBehaviour: a script on an animator state, told when the state is left.
namespace UnityEngine
{
    public abstract class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }
    }
}
