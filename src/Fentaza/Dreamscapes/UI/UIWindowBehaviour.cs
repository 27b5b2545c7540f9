/*
 * Plays a window's enter and exit animations on an Animator and reports when they end.
 * OnWindowShown and OnWindowHidden first raise their events. Each animation is then parked near
 * its last frame with speed zero, and is replayed from the start only when the animator has a clip
 * named for that state; otherwise the callback runs at once. While an animation plays, a coroutine
 * checks it every frame until the state is complete, parks it again and calls the callback.
 * isPlayingAnimation carries the result of the play step into the listening step, so the two must
 * run in that order.
 */
using System;
using System.Collections;
using System.Linq;
using AdvancedInspector;
using UnityEngine;
using UnityEngine.UI;

namespace Fentaza.Dreamscapes.UI
{
    public partial class UIWindowBehaviour : MonoBehaviour
    {
        private const string ENTER_ANIMATOR_STATE = "Enter";
        private const string EXIT_ANIMATOR_STATE = "Exit";
        private const string DEFAULT_ANIMATOR_STATE = "Default";
        private const string BASE_ENTER_ANIMATION_KEY = "Window@Enter";
        private const string BASE_EXIT_ANIMATION_KEY = "Window@Exit";
        private const string BASE_DEFAULT_ANIMATION_KEY = "Window@Default";
        /// <summary>
        /// Set only by PlayAnimationFromStart and cleared by ResetAnimationState;
        /// ListenAnimationCompletedCallback reads it to choose between waiting and calling back at
        /// once.
        /// </summary>
        private bool isPlayingAnimation;
        private AnimationClip[] __animationClips;
        public UnityEngine.Animator windowTweenable;
        public Canvas canvas;
        public EnumWindowName name;
        private GraphicRaycaster __raycaster;

        public GraphicRaycaster graphicRaycaster
        {
            // Finds the GraphicRaycaster on this object the first time and keeps it; if none
            // exists, the lookup is repeated on every read.
            get
            {
                if (this.__raycaster == null)
                {
                    this.__raycaster = this.GetComponent<GraphicRaycaster>();
                }
                return this.__raycaster;
            }
        }

        public event Action OnWindowActive_Evt;
        public event Action OnWindowBeforeInactive_Evt;
        public event Action OnWindowInactive_Evt;
        
        /// <summary>
        /// Unity editor callback when the component is added or reset. It takes the Animator from
        /// the first direct child that has one, ignoring deeper children, and makes sure a canvas
        /// exists, adding one to this object if none is found in its children.
        /// </summary>
        private void Reset()
        {
            for (int i = 0; i < this.transform.childCount; i++)
            {
                var animator = this.transform.GetChild(i).GetComponent<UnityEngine.Animator>();

                if (animator != null)
                {
                    this.windowTweenable = animator;
                    break;
                }
            }

            if (this.canvas == null)
            {
                this.canvas = this.gameObject.GetComponentInChildren<Canvas>();
                if (this.canvas == null)
                {
                    this.canvas = this.gameObject.AddComponent<Canvas>();
                }
            }
        }

        public void OnWindowShown(Action showCompleteCallback)
        {
            this.OnWindowActive_Evt.SafeInvokeCallback();
            this.PlayAnimationAndListenCallback(ENTER_ANIMATOR_STATE, showCompleteCallback);
        }

        public void OnWindowHidden(Action hideCompleteCallback)
        {
            this.OnWindowBeforeInactive_Evt.SafeInvokeCallback();
            this.PlayAnimationAndListenCallback(EXIT_ANIMATOR_STATE, hideCompleteCallback);
            // This fires right after the exit animation starts, not when it ends;
            // hideCompleteCallback may come frames later from CheckAnimationCompleted.
            this.OnWindowInactive_Evt.SafeInvokeCallback();
        }
        
        private void PlayAnimationAndListenCallback(string stateName, Action callback)
        {
            this.PlayAnimation(stateName);
            this.ListenAnimationCompletedCallback(stateName, callback);
        }

        private void PlayAnimation(string stateName)
        {
            // Runs even when no custom clip exists, so a window without a "Window@Enter" clip is
            // frozen near the end of its Enter state and its callback runs at once.
            this.ResetAnimationState(stateName);

            if (CanPlayAnimation(stateName))
            {
                this.PlayAnimationFromStart(stateName);
            }
        }

        private void ListenAnimationCompletedCallback(string stateName, Action callback)
        {
            if (this.isPlayingAnimation)
            {
                this.StartCoroutine(CheckAnimationCompleted(stateName, callback));
                return;
            }
            
            // Runs synchronously when nothing was started, which includes the case of a missing
            // animator.
            callback.SafeInvokeCallback();
        }
        
        private bool CanPlayAnimation(string stateName)
        {
            if (this.windowTweenable == null)
            {
                return false;
            }
            
            if (!HasCustomAnimationClip(stateName))
            {
                return false;
            }

            return true;
        }
        
        private void PlayAnimationFromStart(string stateName)
        {
            this.windowTweenable.speed = 1f;
            // Speed 1 undoes the freeze set by ResetAnimationState; layer 0 starts at normalized
            // time 0.
            this.windowTweenable.Play(stateName, 0, 0);
            this.isPlayingAnimation = true;
        }
        
        /// <summary>
        /// True when a clip of the animator carries the state's key; an unmatched state name leaves
        /// the key empty.
        /// </summary>
        private bool HasCustomAnimationClip(string stateName)
        {
            var clipKey = string.Empty;

            switch (stateName)
            {
                case ENTER_ANIMATOR_STATE:
                    clipKey = BASE_ENTER_ANIMATION_KEY;
                    break;
                
                case DEFAULT_ANIMATOR_STATE:
                    clipKey = BASE_DEFAULT_ANIMATION_KEY;
                    break;
                
                case EXIT_ANIMATOR_STATE:
                    clipKey = BASE_EXIT_ANIMATION_KEY;
                    break;
            }

            if (animationClips == null)
            {
                return false;
            }
            
            // The match is by exact clip name, e.g. the Exit state needs a clip named
            // "Window@Exit" in animationClips.
            return animationClips.Any(clip => clip.name == clipKey);
        }

        private IEnumerator CheckAnimationCompleted(string stateName, Action animationCompleteCallback)
        {
            if (this.windowTweenable == null)
            {
                animationCompleteCallback.SafeInvokeCallback();
                yield break;
            }
            
            // There is no timeout: the callback runs only once CheckAnimatorStateIsCompleted
            // reports the state as done.
            while (true)
            {
                if (this.windowTweenable.CheckAnimatorStateIsCompleted(stateName))
                {
                    this.ResetAnimationState(stateName);
                    animationCompleteCallback.SafeInvokeCallback();
                    yield break;
                }
                
                yield return null;
            }
        }
        
        private void ResetAnimationState(string stateName)
        {
            if (this.windowTweenable != null)
            {
                // Normalized time 0.99 puts the state just before its end, and speed 0 holds it
                // there until the next PlayAnimationFromStart.
                this.windowTweenable.Play(stateName, 0, 0.99f);
                this.windowTweenable.speed = 0f;
            }

            this.isPlayingAnimation = false;
        }
    }
}
