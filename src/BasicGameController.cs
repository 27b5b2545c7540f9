/*
 * Holds the current and previous game state and swaps them between two injected signals, so
 * listeners can react both before and after the stored state changes.
 */
using UnityEngine;
using BaseC;
using Zenject;

public class BasicGameController : IGameController  {

	#region INJECTIONS
	[Inject]
	private GameStateBeforeSignal gameStateBeforeSignal;

	[Inject]
	private GameStateSignal gameStateAfterSignal;

	#endregion

	#region PROPERTIES

	public GameState prevGameState { get; private set;}

	public GameState currentGameState { get; private set;}

	#endregion
	public void ChangeGameState(GameState newGameState) {
		// Fired before the assignments, so listeners of this signal still read the old
		// currentGameState.
		this.gameStateBeforeSignal.Fire(this.currentGameState, newGameState);
		this.prevGameState = this.currentGameState;
		this.currentGameState = newGameState;
		this.gameStateAfterSignal.Fire (newGameState);
	}
}
