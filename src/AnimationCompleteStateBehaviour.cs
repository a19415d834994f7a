using System;
using UnityEngine;

/// <summary>
/// On an animator state: tells listeners when the state is left, so they know its animation is
/// done.
/// </summary>
public class AnimationCompleteStateBehaviour : StateMachineBehaviour
{
    public event Action<Animator, AnimatorStateInfo, int> StateExited;

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (StateExited != null)
        {
            StateExited(animator, stateInfo, layerIndex);
        }
    }
}
