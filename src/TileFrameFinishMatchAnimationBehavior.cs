/*
 * When the animator state exits, calls Disappear on the TileFrameAnimator component, which must
 * sit on the animator's object.
 */
using UnityEngine;

public class TileFrameFinishMatchAnimationBehavior : StateMachineBehaviour
{
    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        TileFrameAnimator tileAnimator = animator.GetComponent<TileFrameAnimator>();
        tileAnimator.Disappear();
    }
}
