using AdvancedInspector;
using System;
using UnityEngine;

namespace Fentaza.Dreamscapes.Environment
{
    public class FollowTarget2D : MonoBehaviour
    {
        public Transform Target;
        public float Distance = 3.0f;
        public float Height;
        public float Speed = 5f;
        public bool RotateTowardsTarget;
        [Inspect("IsRotateTowardsTarget")]
        public bool RotateOnly;

        /// <summary>
        /// LateUpdate runs after every Update, so the target's movement for this frame is already
        /// applied.
        /// </summary>
        void LateUpdate()
        {
            // If we are not targeting a Transform, return
            if (Target == null)
                return;

            // Calculate the position we want to be at
            Vector3 pos = Target.TransformPoint(0, Height, -Distance);

            // Moves unless RotateOnly is on with RotateTowardsTarget. With Speed 5 at 60 fps, each
            // frame closes about 8% of the remaining gap.
            if (!RotateTowardsTarget || !RotateOnly)
                transform.position = Vector3.Lerp(transform.position, pos, Time.deltaTime * Speed);
        }

        /// <summary>
        /// Named by the Inspect attribute on RotateOnly as its display condition.
        /// </summary>
        bool IsRotateTowardsTarget()
        {
            return RotateTowardsTarget;
        }
    }
}
