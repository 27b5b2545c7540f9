/*
 * Rebuilds the node container from the map sources. For each child of every source's
 * NodesContainer it creates an empty GameObject named after that child's isometric position and
 * places it at the matching Unity-space position. The component destroys itself in Awake, so it
 * does nothing once the scene runs.
 */
using System;
using System.Collections.Generic;
using AdvancedInspector;
using Assets.UltimateIsometricToolkit.Scripts.Core;
using Assets.UltimateIsometricToolkit.Scripts.Utils;
using Vellaro.Extensions;
using SRF;
using UnityEngine;

namespace Fentaza.Dreamscapes.Environment
{
	public class EnvironmentSceneBuildHelper: MonoBehaviour
	{
		const string NodesContainerName = "NodesContainer";
		[SerializeField][Group("Nodes")]
		Transform nodesContainerTarget;
		[SerializeField]
		List<Transform> mapSources;
		public void Move()
		{
			// Existing nodes are cleared first so repeated runs don't duplicate them.
			nodesContainerTarget.DestroyChildrenImmediate();
			for (int i = 0; i < mapSources.Count; i++)
			{
				var source = mapSources[i].Find(NodesContainerName);
				var sourceChildren = source.GetChildren();
				foreach (var child in sourceChildren)
				{
					var pos = child.gameObject.GetComponent<IsoTransform>().Position;
					var newGameObj = new GameObject("Node " + pos);
					newGameObj.transform.position = Isometric.IsoToUnitySpace(pos);
					newGameObj.transform.SetParent(nodesContainerTarget, true);
				}

			}
		}

		private void Awake()
		{
			Destroy(this);
		}
	}
}
