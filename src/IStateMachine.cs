/*
 * Has the same enter and exit signatures as StateMachineBehaviour's callbacks: animator, state
 * info and layer.
 */
using UnityEngine;

public interface IStateMachine
{
    void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex);

    void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex);
}
