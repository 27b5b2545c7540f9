using UnityEngine;

namespace Fentaza.Dreamscapes.UI
{
    public partial class UIWindowBehaviour
    {
        /// <summary>
        /// The clips of the window's Animator controller, read once; null without an Animator or
        /// controller.
        /// </summary>
        private AnimationClip[] animationClips
        {
            get
            {
                if (this.__animationClips == null && this.windowTweenable != null && this.windowTweenable.runtimeAnimatorController != null)
                {
                    this.__animationClips = this.windowTweenable.runtimeAnimatorController.animationClips;
                }
                return this.__animationClips;
            }
        }
    }
}
