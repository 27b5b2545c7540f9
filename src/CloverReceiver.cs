/*
 * Pulls a clover tile off the grid cell it sits on and absorbs it with a short fly-in and shrink
 * animation. The check runs every physics step while the game state is ON_ANIMATION, and again
 * when the end-turn pass calls OnSpecialEndTurn. While an absorption runs, isAbsorbing blocks a
 * second start and finishSpecial reports false. The board pool's expectedTileCount is raised by
 * one for that time and lowered again after the tile is despawned.
 */
using System.Collections;
using System.Collections.Generic;
using Fentaza.Dreamscapes;
using UnityEngine;
using Zenject;

public class CloverReceiver : EntityBehaviour, ISpecialEndTurn, ITileReceiver
{
    [Inject] private GameController _gameController;
    [Inject] private MatchThreeBoard _board;
    [Inject] private BoardPool _boardPool;

    private GridTile grid;

    private bool isAbsorbing = false;

    public Transform receiverTransform;
    public SpriteRenderer spriteRenderer;
	public TileData cloverTileData;

    public float absorbCloverAnimationTime = 0.2f;

    private void FixedUpdate()
    {
        if (_gameController.currentGameState == GameState.ON_ANIMATION)
        {
            TryToPullClover();
        }
    }

    public override void SetEntityData(EntityBehaviourData en)
    {
        base.SetEntityData(en);

        // The cell is kept for clover checks in every case, but it is registered as this
        // receiver's cell with the board pool only when it is movable.
        grid = _board[en.col][en.row];
        if (grid != null)
        {
            if (grid.IsMoveAble())
                _boardPool.SetReceiverOnGrid(grid, this);
        }

        spriteRenderer.sprite = en.Sprite;
    }

    private void TryToPullClover()
    {
        if (grid != null)
        {
            if (grid.HasTile())
            {
                if (grid.tile.tileData.Equals(cloverTileData))
                {
                    if (!isAbsorbing)
                    {
                        Tile _tile = grid.tile;
                        isAbsorbing = true;
                        StartCoroutine(AbsorbClover(_tile));
                    }
                }
            }
        }
    }

    private IEnumerator AbsorbClover(Tile cloverTile)
    {
        float currentTimer = 0;
        // The tile and the cell are unlinked from each other before the flight starts, so the cell
        // reads as empty while the tile is still animating.
        grid.SetTile(null);
        cloverTile.SetGrid(null);
        _boardPool.expectedTileCount++;
        Vector3 originPosition = cloverTile.transform.position;
        Vector3 originScale = cloverTile.transform.localScale;
        while (currentTimer < 1f)
        {
            // currentTimer is a 0 to 1 fraction of absorbCloverAnimationTime. With 0.2 s and a
            // 0.02 s frame it grows by 0.1 per frame, so the flight takes about ten frames.
            currentTimer += Time.deltaTime / absorbCloverAnimationTime;
            cloverTile.transform.position = Vector3.Slerp(originPosition, receiverTransform.position, currentTimer);
            cloverTile.transform.localScale = Vector3.Slerp(originScale, Vector3.zero, currentTimer);
            yield return null;
        }
        cloverTile.transform.position = Vector3.Slerp(originPosition, receiverTransform.position, 1f);

        cloverTile.ForceDespawnImmortal();

        isAbsorbing = false;
        _boardPool.expectedTileCount--;
    }

    public void OnSpecialEndTurn()
    {
        TryToPullClover();
    }

    public bool finishSpecial
    {
        get { return !isAbsorbing; }
        set { isAbsorbing = !value; }
    }

    public int endTurnOrder
    {
        get { return SpecialEndTurnSortOrder.END_TURN_ORDER_CLOVER_RECEIVER; }
    }

	public GridTile BottomGrid
	{
		get { return null; }
	}

	public bool ValidPullDiaognal
	{
		get
		{
			// Diagonal pulls are refused only while the cell holds a clover that is waiting to be
			// absorbed.
			if (grid != null && grid.HasTile() && grid.tile.tileData.Equals(cloverTileData))
				return false;
			
			return true;
		}
	}
}
