/*
 * True when animator layer 0 is in the named state, is past normalizedTime 1 (one full play), and
 * is not mid-transition.
 */
using UnityEngine;
namespace Fentaza.Dreamscapes.UI
{
    public static class UnityAnimatorExtension
    {

        public static bool CheckAnimatorStateIsCompleted(this Animator animator, string animationName)
        {
            return animator.GetCurrentAnimatorStateInfo(0).IsName(animationName) && animator.GetCurrentAnimatorStateInfo(0).normalizedTime > 1.0f && !animator.IsInTransition(0);
        }
    }
}
