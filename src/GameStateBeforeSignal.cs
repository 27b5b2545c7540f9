using Zenject;

/// <summary>
/// Dispatched before the game state changes, with the old and the new state.
/// </summary>
public class GameStateBeforeSignal : Signal<GameStateBeforeSignal, GameState, GameState> {}
