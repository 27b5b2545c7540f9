using Zenject;

/// <summary>
/// Dispatched when a board cell is cleared.
/// </summary>
public class GridSignal : Signal<GridSignal, GridTile> {}
