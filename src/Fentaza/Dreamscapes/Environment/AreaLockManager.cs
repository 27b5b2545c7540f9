/*
 * Unlocks map areas by index by reparenting each area's node children under one shared container
 * and then having the path scanner rescan, so pathfinding picks up the new tiles. On Start it
 * restores the area progress stored in player state, without saving it again. Areas past that
 * index are tinted to half grey. Progress goes through the mutator only when a caller asks to
 * save.
 */
using System.Collections.Generic;
using System.Linq;
using SRF;
using UnityEngine;
using Zenject;

namespace Fentaza.Dreamscapes.Environment
{
	public class AreaLockManager : MonoBehaviour
	{
		const string NodesContainerName = "NodesContainer";

		[Inject] PlayerStateData playerStateData;
		[Inject] PlayerStateDataMutator playerStateDataMutator;
		[SerializeField]
		Transform nodesContainerTarget;
		[SerializeField]
		List<Transform> mapSources;
		[SerializeField]
		PathScanner _pathScanner;

		/// <summary>
		/// Areas 0..maxIndex are unlocked with reveal and scanning turned off, and one scan runs
		/// after the loop instead of once per area; for example, maxIndex 1 with three sources
		/// unlocks 0 and 1 and greys 2.
		/// </summary>
		public void UnlockAreas(int maxIndex, bool save)
		{
			for (int i = 0; i < mapSources.Count; i++)
			{
				if (i <= maxIndex)
				{
					UnlockArea(i, false, false, true);
				}
				else
				{
					UnrevealArea(i);
				}
			}

			if (save)
			{
				playerStateDataMutator.SetAreaProgress(maxIndex);
			}

			_pathScanner.ScanTiles();
		}

		public void UnlockArea(int index, bool save, bool reveal, bool scanImmediately)
		{
			Debug.Log("Unlock Area Index: " + index);

			// An index past the last source logs a warning and changes nothing.
			if (index >= mapSources.Count)
			{
				Debug.LogWarning("No Area to be Unlocked");
				return;
			}

			var source = mapSources[index];
			var sourceChildren = source.Find(NodesContainerName);
			if (reveal)
			{ RevealArea(source); }
			
			// Copied to an array before reparenting, since each SetParent takes a child out of the
			// container being read; once moved, unlocking the same index again finds nothing to
			// move.
			var children = sourceChildren.GetChildren().ToArray();
			for (int i = 0; i < children.Length; i++)
			{
				children[i].SetParent(nodesContainerTarget, true);
			}

			if (scanImmediately)
			{
				_pathScanner.ScanTiles();
			}

			if (save)
			{
				playerStateDataMutator.SetAreaProgress(index);
			}
		}

		private void RevealArea(int index) { RevealArea(mapSources[index]); }
		private void RevealArea(Transform area)
		{
			var sprites = area.GetComponentsInChildren<SpriteRenderer>();
			for (int i = 0; i < sprites.Length; i++)
			{
				// Full white with alpha 1 shows the sprites untinted.
				sprites[i].color = new Color(1f, 1f, 1f, 1f);
			}
		}

		private void UnrevealArea(int index) { UnrevealArea(mapSources[index]); }
		private void UnrevealArea(Transform area)
		{
			var sprites = area.GetComponentsInChildren<SpriteRenderer>();
			for (int i = 0; i < sprites.Length; i++)
			{
				sprites[i].color = new Color(0.5f, 0.5f, 0.5f, 1f);
			}
		}

		private void Start()
		{
			// Save is false because the value was just read from player state.
			UnlockAreas((int)playerStateData.currentAreaProgress.Value, false);
		}
	}
}
