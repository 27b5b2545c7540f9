/*
 * Base for Spine-driven character animators. Awake caches the object's starting local scale so
 * subclasses can mirror sprites relative to it, and the class exposes the SkeletonAnimation they
 * set animation names on.
 */
using AdvancedInspector;
using Vellaro.Extension;
using Spine.Unity;
using System;
using UnityEngine;

namespace Fentaza.Dreamscapes.Environment
{
    [RequireComponent(typeof(SkeletonAnimation))]
    public class CharacterAnimator : MonoBehaviour
    {
        protected Vector3 baseLocalScale;
        protected SkeletonAnimation skeletonAnimation;

        [ReadOnly]
        [Inspect]
        public bool IsWalking { get; set; }

        /// <summary>
        /// Fetches lazily, so callers reaching it before Awake still get the component that
        /// RequireComponent guarantees.
        /// </summary>
        public SkeletonAnimation SkeletonAnimation
        {
            get
            {
                if (skeletonAnimation == null)
                {
                    skeletonAnimation = GetComponent<SkeletonAnimation>();
                }
                return skeletonAnimation;
            }
        }

        /// <summary>
        /// Does nothing here; the direction subclasses override it.
        /// </summary>
        public virtual void SetAnimationDirection(Direction direction)
        {

        }

        protected virtual void Awake()
        {
            baseLocalScale = transform.localScale;
            skeletonAnimation = GetComponent<SkeletonAnimation>();
        }
    }
}
