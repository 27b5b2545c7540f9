/*
 * Serializable tuning values for special pieces, grouped by piece type in the inspector;
 * AreaBombRadius reads the area fields for its delay flag, initial wait, range and force
 * multiplier.
 */
using System;
using UnityEngine;

[Serializable]
public class MatchThreeSpecialSetting {
	public bool enableTutorial;


	[Header ("Stripe Bomb")]
	public bool stripeEnableDelay;
	public float stripeInitialDelay = .5f;
	public float stripeBombSpeed = 10f;
	public float stripeBombForceMultiplier = 1f;

	public float stripeAreaComboInitialDelay = .2f;

	public float stripeAreaComboDelay = .5f;

	public float stripeAreaMiddleDelay = .05f;


	[Header ("Flying Bomb")]
	public bool flyingEnableDelay;
	public float flyingInitialDelay = .5f;
	public float flyingRocketSpeed = 10f;
	public float flyingBombForceMultiplier = 1f;


	[Header ("Area Bomb")]
	public bool areaEnableDelay;
	public float areaInitialDelay = .5f;
	/// <summary>
	/// Serves both as the box half-size in tiles and as the farthest ring cleared;
	/// doubleAreaBombRange replaces it when two area bombs are swapped together.
	/// </summary>
	public int areaBombRange = 3;
	public int doubleAreaBombRange = 4;
	public float areaBombForceMultiplier = 1f;


	[Header ("Rainbow")]
	public bool rainbowEnableDelay;
	public float rainbowInitialDelay = .5f;

	public float rainbowSummonLineDelay = .05f;
	public float rainbowAnimateTimes = 10f;

	public float rainbowNormalDelay = .5f;


	//----- Double Rainbow
	public float doubleRainbowSummonTrailDelay = .1f;
	public int doubleRainbowTrailCount = 5;
	public float doubleRainbowDelayPerExplode = .2f;

	public float delayRainbowChangeToExplosive = 1f;
	public float delayRainbowExplosiveSequence = .5f;

	public float rainbowAnimationEndDuration = .25f;


	[Header ("Chocolate")]
	public bool requireChocoNotDestroyed;
	public int maxChocolateReplicate = 1;
	public int chocoSpawnerTargetChance = 50;


	[Header ("Bee")]
	public float beeStartAnimationDuration = 1f;
	public float beeFlyingDuration = 1f;
	public float beeEndAnimationDuration = 1f;
}
