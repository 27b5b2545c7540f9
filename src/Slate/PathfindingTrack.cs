/*
 * Track that hosts pathfinding clips; each actor group may hold at most one.
 */
namespace Slate {

	[UniqueElementAttribute]
	[DescriptionAttribute("The Pathfinding Track works with the PathfindingAgent component")]
	[CategoryAttribute("RGT")]
	[AttachableAttribute(typeof(ActorGroup))]
	public class PathfindingTrack : CutsceneTrack {}
}
