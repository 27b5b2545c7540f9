/*
 * Drives a player built from two child Animators, one for front art and one for back art. A
 * direction picks which Animator is active and sets the X scale to +1 or -1 for mirroring.
 * IsWalking is copied into the active Animator's "IsWalking" bool.
 */
using Vellaro.Extension;
using UnityEngine;

namespace Fentaza.Dreamscapes.Environment
{
    public class PlayerAnimator : MonoBehaviour
    {
        private const string KeyAnimatorIsWalking = "IsWalking";

        [SerializeField]
        
        private Animator animatorFront;
        [SerializeField]
        private Animator animatorBack;
        private Animator animator;
        private bool isWalking;

        public Animator Animator
        {
            get
            {
                // Until SetAnimator runs, this is the first active child Animator, because
                // GetComponentInChildren skips inactive objects by default.
                if (animator == null)
                {
                    animator = GetComponentInChildren<Animator>();
                }
                return animator;
            }
            private set { animator = value; }
        }

        public bool IsWalking
        {
            get { return isWalking; }
            set
            {
                Animator.SetBool(KeyAnimatorIsWalking, value);
                // Kept locally as well, so SetAnimator can reapply it when the active Animator
                // changes.
                isWalking = value;
            }
        }

        public void SetAnimationDirection(Direction direction)
        {
            switch (direction)
            {
                case Direction.East:
                    SetAnimator(animatorBack);
                    // X scale is set to an absolute ±1, replacing any other X scale on this
                    // object. East uses the back art mirrored.
                    transform.localScale = transform.localScale.WithX(-1);
                    break;
                case Direction.South:
                    SetAnimator(animatorFront);
                    transform.localScale = transform.localScale.WithX(-1);
                    break;
                case Direction.West:
                    SetAnimator(animatorFront);
                    transform.localScale = transform.localScale.WithX(1);
                    break;
                case Direction.North:
                    SetAnimator(animatorBack);
                    transform.localScale = transform.localScale.WithX(1);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Hides the current Animator's object, shows the new one and copies the walking flag into
        /// it, so it starts in the current walking state. Switching to the Animator that is already
        /// active does nothing.
        /// </summary>
        private void SetAnimator(Animator anim)
        {
            if (Animator == anim) return;
            Animator.gameObject.SetActive(false);
            Animator = anim;
            Animator.gameObject.SetActive(true);
            Animator.SetBool(KeyAnimatorIsWalking, isWalking);
        }
    }
}
