/*
 * Flies this object from a start point to a target over animationTime seconds along a sideways
 * arc, so its TrailRenderer draws a curved streak. finishAnimating turns true only on arrival, and
 * it is what the rainbow explosion polls.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RainbowTrailEffect : MonoBehaviour
{
	public bool isAnimating { get; private set; }
	public bool finishAnimating { get; private set; }

	private float currentTimer;

	public TrailRenderer _trailRenderer;
	public bool hasChanged = false;
	public float parabolicOffset = 1f;
	public float animationTime = 1f;

	// Use this for initialization
	void Awake()
	{
		isAnimating = false;
	}

	// Use this for initialization
	void Start()
	{
		_trailRenderer.sortingLayerName = "Explosion";
		_trailRenderer.sortingOrder = 2;
	}

	public void Summon(Vector3 startPos, Vector3 targetPos)
	{
		// A call while a flight is already running is ignored.
		if (!isAnimating)
		{
			finishAnimating = false;
			isAnimating = true;
			StartCoroutine(Animating(startPos, targetPos));
		}
	}

	IEnumerator Animating(Vector3 startPos, Vector3 targetPos)
	{
		currentTimer = 0;
		Vector3 currPos = Vector3.zero;

		// perpendicular vector from the two positions
		Vector3 perpendicularDirection = Vector3.Cross((targetPos - startPos).normalized, Vector3.back);
		perpendicularDirection.z = 0;

		currPos = Vector3.Lerp(startPos, targetPos, currentTimer);
		transform.position = currPos;
		_trailRenderer.Clear();
		_trailRenderer.enabled = true;
		while (currentTimer <= 1f)
		{
			currentTimer += Time.deltaTime / animationTime;

			// compute the height offset with a sine function
			float height = Mathf.Sin(Mathf.PI * currentTimer) * parabolicOffset;

			// get a point between the start and the end
			currPos = Vector3.Lerp(startPos, targetPos, currentTimer) + perpendicularDirection * height;

			// apply transformation
			transform.position = currPos;
			yield return null;
		}
		// The last frame can overshoot 1, so the position snaps to the target before the flags
		// change.
		currPos = Vector3.Lerp(startPos, targetPos, 1f);
		transform.position = currPos;
		isAnimating = false;
		finishAnimating = true;
	}
}
