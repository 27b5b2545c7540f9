/*
 * Places a pathfinding actor at TargetPosition at once, then announces the facing direction, East
 * by default, through TeleportCutsceneEvent.
 */
using DG.Tweening;
using Fentaza.Dreamscapes;
using UnityEngine;

namespace Slate.ActionClips
{
    [DescriptionAttribute("This teleport actor to respective position")]
    [CategoryAttribute("RGT")]
    [AttachableAttribute(typeof(PathfindingTrack))]
    [NameAttribute("Teleport To Target Position")]

    public class TeleportToClip : ActorActionClip<PathfindingAgent> {

        public Vector3 TargetPosition;

        [SerializeField] Direction targetDirection = Direction.East;

        private TransformSpace ActorTransformSpace = TransformSpace.WorldSpace;

        protected override void OnEnter()
        {
            actor.TeleportTo(TargetPosition);
            // This event is raised after the teleport, so listeners see the actor already at its
            // new position.
            TeleportCutsceneEvent.TeleportPlayerComplete(targetDirection);
            base.OnEnter();
        }
    }
}
