// Stand-in for UnityEngine.StateMachineBehaviour: callbacks for entering and leaving an animator state.
namespace UnityEngine
{
    /// <summary>Receives the Animator's calls when its state is entered or left (see RuntimeAnimatorController).</summary>
    public abstract class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }

        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }
    }
}
