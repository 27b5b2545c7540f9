/*
 * Picks a Spine animation for one of eight directions by joining a "walk_" or "idle_" prefix with
 * a facing suffix. East-facing directions reuse the west-facing art, mirrored by negating the base
 * X scale.
 */
using AdvancedInspector;
using Vellaro.Extension;
using Spine.Unity;
using System;
using UnityEngine;

namespace Fentaza.Dreamscapes.Environment
{
    public class CharacterAnimatorEightDirection : CharacterAnimator
    {
        public override void SetAnimationDirection(Direction direction)
        {
            // IsWalking must be set before this call, as it decides the prefix. Example: walking
            // NorthEast gives "walk_diagonal_back" with X scale flipped.
            string animationName = IsWalking ? "walk_" : "idle_";
            switch (direction)
            {
                case Direction.East:
                    animationName += "side";
                    // The flip is computed from baseLocalScale, not the current scale, so repeated
                    // calls never compound or undo it.
                    transform.localScale = baseLocalScale.WithX(-1.0f * baseLocalScale.x);
                    break;
                case Direction.South:
                    // Down
                    animationName += "front";
                    transform.localScale = baseLocalScale;
                    break;
                case Direction.West:
                    // Left
                    animationName += "side";
                    transform.localScale = baseLocalScale;
                    break;
                case Direction.North:
                    // Up
                    animationName += "back";
                    transform.localScale = baseLocalScale;
                    break;
                case Direction.SouthWest:
                    // Down-left
                    animationName += "diagonal_front";
                    transform.localScale = baseLocalScale;
                    break;
                case Direction.SouthEast:
                    // Down-right
                    animationName += "diagonal_front";
                    transform.localScale = baseLocalScale.WithX(-1.0f * baseLocalScale.x);
                    break;
                case Direction.NorthWest:
                    // Up-left
                    animationName += "diagonal_back";
                    transform.localScale = baseLocalScale;
                    break;
                case Direction.NorthEast:
                    // Up-right
                    animationName += "diagonal_back";
                    transform.localScale = baseLocalScale.WithX(-1.0f * baseLocalScale.x);
                    break;
                // Any other value assigns the bare prefix as the animation name and leaves the
                // current scale untouched.
                default:
                    break;
            }

            SkeletonAnimation.AnimationName = animationName;
        }
    }
}
