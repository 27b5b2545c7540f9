/*
 * An edit-mode inspector tool for a tile object. It moves the tile on the environment map by the
 * X/Y steps, pushes its changes to the prefab using a texture atlas, or blanks the first child's
 * sprite. The pivot field mirrors the first child's local position: it is captured in Awake and
 * written back by Update after an edit. In play mode the component destroys itself in Awake.
 */
using AdvancedInspector;
using Assets.UltimateIsometricToolkit.Scripts.Core;
using Vellaro.Extension;
using UnityEngine;

namespace Fentaza.Dreamscapes.Environment
{
	[ExecuteInEditMode]
	public class TileObjectHelper : MonoBehaviour
	{
		[SerializeField] bool affectInstances;
		[HideInInspector][SerializeField] Vector3 lastPivot;
		[Group("Move")][Inspect]
		[DescriptorAttribute(Name = "X")]
		int moveX;
		[Group("Move")][Inspect]
		[DescriptorAttribute(Name = "Y")]
		int moveY;
		Transform child;

		public Texture2D SourceAtlas;

		[Group("Move")][Inspect]
		public void Move()
		{
			if (!gameObject.activeInHierarchy) { return; }
			if (gameObject.scene.name == "Null") { return; }
			if (!gameObject.HasComponent<IsoTransform>()) { return; }

			EnvironmentMap.Instance.MoveTileObject(GetComponent<IsoTransform>(), moveX, moveY);
		}

		[Inspect]
		public void Apply()
		{
			// Any of the three conditions logs the same atlas warning, even when the atlas is
			// assigned.
			if (!gameObject.activeInHierarchy || gameObject.scene.name == "Null" || SourceAtlas == null)
			{
				Debug.LogWarning("Assign texture atlas !");
				return;
			}

			EnvironmentMap.Instance.ApplyChangesToPrefab(gameObject, SourceAtlas, affectInstances);
		}

		[Inspect][Group("Set Child Sprite Empty")]
		public void SetChildEmpty()
		{
			if (!gameObject.activeInHierarchy) { return; }
			if (gameObject.scene.name == "Null") { return; }
			if (!child.HasComponent<SpriteRenderer>()) { return; }

			child.gameObject.GetComponent<SpriteRenderer>().sprite = null;
		}

		[Group("Pivot Setting")]
		[Inspect]
		[DescriptorAttribute(Name = "X Pivot")]
		[SerializeField]
		private Vector3 pivot;

		// Update is called once per frame
		private void Update()
		{
			// Writes only when the pivot changed and there is a child, so manual moves of the child
			// are kept otherwise.
			if (pivot != lastPivot && child != null)
			{
				child.localPosition = pivot;
				lastPivot = pivot;
			}
		}

		private void Awake()
		{
			if (this.transform.childCount > 0)
			{
				child = this.transform.GetChild(0);
				// Starting the pivot at the child's current position means Update only moves the
				// child after the pivot field is edited.
				this.pivot = child.localPosition;
			}

			// Because of ExecuteInEditMode, Awake also runs in the editor; removal happens only in
			// play mode.
			if (Application.isPlaying) { Destroy(this); }
		}
	}
}
