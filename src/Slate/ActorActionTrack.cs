/*
 * Declares two empty action-track types, one attachable to actor groups and one to director
 * groups.
 */
using UnityEngine;

namespace Slate
{
	[AttachableAttribute(typeof(ActorGroup))]
	public class ActorActionTrack : ActionTrack
	{
		public ActorActionTrack() : base()
		{
		}
	}

	[AttachableAttribute(typeof(DirectorGroup))]
	public class DirectorActionTrack : ActionTrack
	{
		public DirectorActionTrack() : base()
		{
		}
	}
}
