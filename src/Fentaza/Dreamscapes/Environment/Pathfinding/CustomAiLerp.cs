/*
 * Declares a target-reached method and SetTarget, which takes a target transform, a move flag
 * defaulting to true and an optional completion callback.
 */
using UnityEngine;
using UnityEngine.Serialization;
using DG.Tweening;
using System;

namespace Fentaza.Dreamscapes.Environment.Pathfinding
{
    public class CustomAILerp {
        public void OnTargetReached() {
        }

        System.Action onFinishedCallback;
        public void SetTarget (Transform t, bool move = true, System.Action onFinished = null)
        {

        }
    }
}
