/*
 * Maps four directions onto two Spine poses, "front" and "back", and uses X mirroring to tell East
 * from North and South from West. The walk or idle prefix comes from IsWalking.
 */
using AdvancedInspector;
using Vellaro.Extension;
using Spine.Unity;
using System;
using UnityEngine;

namespace Fentaza.Dreamscapes.Environment
{
    public class CharacterAnimatorFourDirection : CharacterAnimator
    {
        public override void SetAnimationDirection(Direction direction)
        {
            string animationName = IsWalking ? "walk_" : "idle_";
            switch (direction)
            {
                case Direction.East:
                    animationName += "back";
                    transform.localScale = baseLocalScale.WithX(-1.0f * baseLocalScale.x);
                    break;
                case Direction.South:
                    // Down
                    animationName += "front";
                    // South is the West-facing front pose mirrored. For example, idle South yields
                    // "idle_front" with negated X.
                    transform.localScale = baseLocalScale.WithX(-1.0f * baseLocalScale.x);
                    break;
                case Direction.West:
                    // Left
                    animationName += "front";
                    transform.localScale = baseLocalScale;
                    break;
                case Direction.North:
                    // Up
                    animationName += "back";
                    transform.localScale = baseLocalScale;
                    break;
                default:
                    break;
            }

            SkeletonAnimation.AnimationName = animationName;
        }
    }
}
