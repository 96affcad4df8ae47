using UnityEngine;

public class SimpleStateMachine : StateMachineBehaviour
{
    public IStateMachine listener = null;
    // OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (listener != null)
        {
            listener.OnStateEnter(animator, stateInfo, layerIndex);
        }
    }
    // OnStateExit is called when a transition ends and the state machine finishes evaluating this state
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (listener != null)
        {
            listener.OnStateExit(animator, stateInfo, layerIndex);
        }
    }
}
