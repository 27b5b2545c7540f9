/*
 * Adds an inspector button that tweens the camera over half a second to a test target's x and y,
 * keeping its own z, and eases its orthographic size to 8.
 */
using UnityEngine;
using DG.Tweening;
using AdvancedInspector;

public class EnvironmentCameraController : MonoBehaviour
{
	[SerializeField]
	private Camera cam;
	[SerializeField]
	private Transform testTarget;

	public EnvironmentCameraController() : base()
	{
	}

	[Inspect]
	public void Test()
	{
		// Reusing the camera's z keeps its depth unchanged, so only the x and y position moves.
		var targetPosition = new Vector3 (testTarget.position.x, testTarget.position.y, cam.transform.position.z);
		cam.transform.DOMove (targetPosition, 0.5f).Play ();
		cam.DOOrthoSize (8, 0.5f).Play ();
	}
}
