/*
 * Slate clip for cameras on the track type IsometricCameraTrack. While it plays, it copies
 * ZoomValue into the camera's orthographicSize. ZoomValue is marked as an animatable parameter, so
 * its value at each time comes from the clip's animation.
 */
using UnityEngine;

namespace Slate.ActionClips
{
    [Category("RGT")]
    [Attachable(typeof(IsometricCameraTrack))]
    [Name("Camera Zoom")]
    public class CameraZoomClip : ActorActionClip<Camera>
    {
        [SerializeField]
        private float _length = 1;

        [AnimatableParameter]
        public float ZoomValue;

        public override float length
        {
            get { return this._length; }
            set { this._length = value; }
        }

        protected override void OnUpdate(float time)
        {
            this.AnimateValue(time);
        }

        /// <summary>
        /// The time argument is ignored, and the size comes only from ZoomValue.
        /// </summary>
        protected virtual void AnimateValue(float deltaTime)
        {
            actor.orthographicSize = ZoomValue;
        }
    }
}
