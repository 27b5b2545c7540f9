/*
 * Defines the tile state enum and drives the match three board: the initializer system runs once
 * in Start and the running system runs every frame in Update.
 */
using UnityEngine;
using Zenject;

public enum TileState{
	NONE,
	RESPAWN,
	DROP,
	CASCADE,
	RUNNING,
	REFILLING,
	SWAP,
	SWAP_STATIC,
	RESETTING,
	SELECTED,
	WAITING,
}

public class TileController :MonoBehaviour {
	#region REF

	[Inject]
	MatchThreeBoardIniatorSystem matchThreeBoardIniatorSystem;

	[Inject]
	MatchThreeRunningSystem matchThreeRunningSystem;

	protected void Start() {
		InitSystems();
	}

	protected void Update()
	{
		matchThreeRunningSystem.Execute ();
	}
	#endregion

	#region SYSTEMS
	private void InitSystems()
	{
		matchThreeBoardIniatorSystem.Execute ();
	}
	#endregion
}
