/*
 * Empty track type for actor groups, and camera movement and camera zoom clips attach to it.
 */
using Slate;
using UnityEngine;

namespace Slate
{
	[Attachable(typeof(ActorGroup))]
	[Category("RGT")]
	public class IsometricCameraTrack : CutsceneTrack
	{

	}
}
