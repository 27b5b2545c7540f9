/*
 * Hides every IsometricIdentifier object under the actor while the clip is active and shows them
 * again when it ends.
 */
using Slate.ActionClips;
using UnityEngine;

namespace Slate.ActionClips
{
	[CategoryAttribute("RGT")]
	[NameAttribute("Set Not Visible Actor")]
	[AttachableAttribute(typeof(ActorActionTrack))]
	public class SetIsometricActive : ActorActionClip
	{
		[SerializeField, HideInInspector] private IsometricIdentifier[] isometricIdentifiers;
		[SerializeField, HideInInspector] private float _length = 1;
		public override float length { get { return _length; } set { _length = value; } }

		protected override bool OnInitialize()
		{
			// GetComponentsInChildren includes the actor itself, and by default it skips inactive
			// objects.
			isometricIdentifiers = actor.GetComponentsInChildren<IsometricIdentifier>();
			return base.OnInitialize();
		}

		protected override void OnEnter()
		{
			foreach (var isometric in isometricIdentifiers)
			{
				Debug.Log("======== Set active false");
				isometric.gameObject.SetActive(false);
			}
		}
		
		/// <summary>
		/// Re-enables exactly the objects that were collected in OnInitialize.
		/// </summary>
		protected override void OnExit() {
			foreach (var isometric in isometricIdentifiers)
			{
				isometric.gameObject.SetActive(true);
			}
		}
    }
}
