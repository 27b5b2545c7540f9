/*
 * Plain holder whose public fields Zenject fills with the board, board pool, match-three settings
 * and assets, the grid and game-state signals, and the bookkeeping data.
 */
using Zenject;

public class GridInjectContainer
{
    [Inject] public BoardPool _boardPool;
    [Inject]
    public MatchThreeBoard grids;
    [Inject]
    public MatchThreeSetting _matchThreeSetting;
    [Inject]
    public MatchThreeAssets _matchThreeAsset;
    [Inject]
    public GridSignal _gridDespawnedSignal;
    [Inject]
    public GameStateBeforeSignal _gameStateBeforeSignal;
    [Inject]
    public GameStateSignal _gameStateAfterSignal;
    [Inject]
    public Fentaza.Dreamscapes.BookKeepingMatchThreeData _bookKeepingMatchThreeData;
}
