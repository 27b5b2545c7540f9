/*
 * Passes every IsoTransform under the path group to the pathfinding controller and rescans. This
 * happens once on Start when scanOnStart is set, and again each time ScanTiles is called. The
 * group defaults to this object's own transform, and a missing controller is found in the scene.
 */
using UnityEngine;
using Assets.UltimateIsometricToolkit.Scripts.Core;
using Assets.UltimateIsometricToolkit.Scripts.Utils;
using Zenject;

public class PathScanner : MonoBehaviour
{
	[SerializeField]
	private Transform _pathGroup;
	[SerializeField]
	private bool scanOnStart = true;

	[Inject]
	private PathfindingController _pathfindingController;

	private void Awake()
	{
		if (_pathGroup == null)
		{
			_pathGroup = GetComponent<Transform>();
		}

		if (_pathfindingController == null)
		{
			_pathfindingController = FindObjectOfType<PathfindingController>();
		}
	}

	private void OnValidate()
	{
		if (_pathfindingController == null)
		{
			_pathfindingController = FindObjectOfType<PathfindingController>();
		}
	}

	// Use this for initialization
	void Start()
	{
		if (scanOnStart)
		{
			ScanTiles();
		}
	}

	public void ScanTiles()
	{
		// GetComponentsInChildren includes the group itself and skips inactive children.
		_pathfindingController.AddWalkables(_pathGroup.GetComponentsInChildren<IsoTransform>());
		_pathfindingController.Scan();
	}
}
