using Zenject;

/// <summary>
/// Dispatched after the game state has changed, with the new state.
/// </summary>
public class GameStateSignal : Signal<GameStateSignal, GameState> {}
