/*
 * Moves a pathfinding actor from an optional start position to TargetPosition while the clip
 * plays, and restores the actor afterwards. On initialise it records the actor's speed and copies
 * that speed into moveSpeed. It can also flip the actor's scale on the x and z axes. On enter it
 * can teleport the actor to StartPosition before starting the move. On exit it restores the speed,
 * resets the scale, and can stop the agent.
 */
using DG.Tweening;
using UnityEngine;
using UniRx;


namespace Slate.ActionClips {

	[DescriptionAttribute("This move actor to respective position using pathfinding")]
	[CategoryAttribute("RGT")]
	[AttachableAttribute(typeof(PathfindingTrack))]
	[NameAttribute("MoveTo")]
	public class MoveToTargetClip : ActorActionClip<PathfindingAgent>
	{

		public bool OverrideStartPosition;
		public bool SetDefaultScale;
		public bool StopProcessingWhileEnd;
		public Vector3 StartPosition;
		public Vector3 TargetPosition;
		private TransformSpace ActorTransformSpace = TransformSpace.WorldSpace;
		private float defaultSpeed;
		private bool overrideActorSpeed;
		[SerializeField] private float moveSpeed = 2;
		[HideInInspector][SerializeField] float moveLength = 1f;
		private Vector3 defaultScale;

		override public float length { get { return moveLength; } set { moveLength = value; } }
		public float MoveSpeed { get { return moveSpeed; } }
		/// <summary>
		/// Measured from StartPosition when the override is set, and otherwise from where the actor
		/// stands now; for example, a start of (0,0,0) and a target of (3,4,0) give 5.
		/// </summary>
		public float MoveDistance { get { return Vector3.Distance(OverrideStartPosition ? StartPosition : actor.transform.position, TargetPosition); } }
		public override TransformSpace defaultTransformSpace { get { return ActorTransformSpace; } }

		protected override bool OnInitialize(){
			defaultSpeed = actor.Speed;
			if (overrideActorSpeed) {
				actor.Speed = moveSpeed;
			} else {
				moveSpeed = actor.Speed;
			}

			if (SetDefaultScale)
			{
				// The original scale is kept so OnExit can put it back; the new scale negates x
				// and z, so (1,1,1) becomes (-1,1,-1).
				defaultScale = actor.transform.localScale;
				actor.transform.localScale = new Vector3(actor.transform.localScale.x * -1,actor.transform.localScale.y, actor.transform.localScale.z * -1);
			}
			return base.OnInitialize();
		}

		protected override void OnEnter(){

			if (OverrideStartPosition) {
				actor.TeleportTo(StartPosition);
			}
			
			if (Debug.isDebugBuild)
			{
				Debug.Log($"Move actor to {TargetPosition}");
			}
			
			// The observable returned by MoveTo is subscribed without any handlers, so the clip
			// neither waits for the move nor reacts to it.
			actor.MoveTo(TargetPosition).Subscribe();
		}
		
		protected override void OnExit() {
			actor.Speed = defaultSpeed;
			// The scale is forced to one first; when SetDefaultScale is set, the value saved in
			// OnInitialize then replaces it.
			actor.transform.localScale = new Vector3(1,1,1);
			
			if (StopProcessingWhileEnd)
			{
				actor.StopProccess();
			}

			if (SetDefaultScale)
			{
				actor.transform.localScale = defaultScale;
			}
			
		}
	}
}
