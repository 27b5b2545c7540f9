using UnityEngine;

namespace Slate.ActionClips {

	///An ActionClip that works with actors
	[AttachableAttribute(typeof(ActorActionTrack))]
	abstract public class ActorActionClip : ActionClip {}
}
