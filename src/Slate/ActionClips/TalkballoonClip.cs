/*
 * Broadcasts a talk-balloon target id when the clip starts, and IsometricObjectIdentifier
 * components with a matching id respond.
 */
using Fentaza.Dreamscapes.Cinematics.Manager;
using UnityEngine;

namespace Slate.ActionClips
{
    [CategoryAttribute("RGT")]
    [NameAttribute("RGT Talkballoon Clip")]
    [AttachableAttribute(typeof(ActorActionTrack), typeof(DirectorActionTrack))]
    public class TalkballoonClip : ActionClip
    {
        
        [SerializeField] private string targetId;

        protected override void OnEnter()
        {
            TalkballoonEvent.Fire_OnTargetSet(targetId);
            base.OnEnter();
        }
    }

}
