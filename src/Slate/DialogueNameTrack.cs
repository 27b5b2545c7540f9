using Slate;
using UnityEngine;

namespace Slate
{
	///The Dialogue Name Track is the track that use for change the name of conversation
	[UniqueElement]
	[Category("RGT")]
    [Description("The Dialogue Name Track is the track that use for change the name of conversation")]
	[Attachable(typeof(DirectorGroup))]
	public class DialogueNameTrack : CutsceneTrack
	{}
}
