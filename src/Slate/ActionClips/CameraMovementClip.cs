/*
 * Slate clip that pans a Transform actor, on a track of type IsometricCameraTrack, toward
 * EndPosition over the clip length, always at depth -100. OnEnter can first snap the actor to
 * StartPosition, and OnUpdate then eases the actor each frame. OnExit moves both the scene object
 * named by _previousTargetObject and the actor to EndPosition.
 */
using UnityEngine;

namespace Slate.ActionClips
{
    [Name("Camera Movement")]
    [Attachable(typeof(IsometricCameraTrack))]
    [Category("RGT")]
    public class CameraMovementClip : ActorActionClip<Transform>
    {
        public bool OverridePosition;

        [SerializeField]
        private Vector3 StartPosition;

        [SerializeField]
        private Vector3 EndPosition;

        [SerializeField]
        private float _length = 1;

        private string _previousTargetObject = "PC2DPanTarget";        

        public EaseType interpolation = EaseType.QuadraticInOut;

        public override float length
        {
            get { return this._length; }
            set { this._length = value; }
        }

        protected override void OnUpdate(float time)
        {
            this.AnimateValue(time);
            base.OnUpdate(time);
        }

        /// <summary>
        /// The parameter is the clip's local time, so time / length is the ease fraction. For
        /// example, length 2 and time 1 give 0.5. When OverridePosition is false, the start of the
        /// ease is wherever the actor is on that frame, not where it began. The z values are
        /// rewritten to -100 on every call.
        /// </summary>
        protected virtual void AnimateValue(float deltaTime)
        {
            EndPosition.z = -100f;
            var targetPosition = TransformPosition(EndPosition, TransformSpace.WorldSpace);

            if (this.length == 0)
            {
                this.actor.position = targetPosition;
                return;
            }

            StartPosition.z = -100;
            actor.transform.position = Easing.Ease(this.interpolation, this.OverridePosition ? StartPosition : this.actor.transform.position, targetPosition, deltaTime / this.length);
        }

        protected override void OnEnter()
        {
            if (this.OverridePosition)
            {
                actor.transform.position = new Vector3(StartPosition.x, StartPosition.y, -100);
            }
            base.OnEnter();
        }

        /// <summary>
        /// The object is looked up by name at exit, and it gets EndPosition as stored. The actor
        /// keeps only its x and y and is pinned to -100.
        /// </summary>
        protected override void OnExit()
        {
            var newObject = GameObject.Find(_previousTargetObject);

            newObject.transform.position = EndPosition;
            actor.transform.position = new Vector3(EndPosition.x, EndPosition.y, -100);
            base.OnExit();
        }
    }
}
