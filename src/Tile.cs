using System.Collections.Generic;
using UnityEngine;
using Zenject;
using Fentaza.Dreamscapes;

/// <summary>
/// A piece on the board. column and row are where it belongs; while its state is not NONE it moves
/// there (falling, dropping in from a spawner, or swapping), and it counts in matches only once it
/// is at rest. Tiles are pooled: Init makes a pooled object a tile of a kind.
/// </summary>
public class Tile : EntityBehaviour
{
    [Inject] protected MatchThreeSetting _matchThreeSetting;
    [Inject] protected MatchThreeBoard _grids;
    [Inject] protected BoardPool _boardPool;
    [Inject] protected TileSpawnerSystem _tileSpawnerSystem;
    [Inject(Id = "DynamicPoolExplosion")] protected DynamicPoolManager _dynamicPoolManager;
    [Inject] protected MatchThreeAssets _matchThreeAssets;
    [Inject] private GoalObjectPool _goalObjectPool;
    [Inject] private GoalObjectSignal _goalObjectSignal;
    [Inject] protected MatchThreeSignal.TileDespawnedSignal _tileDespawnedSignal;

    public SpriteRenderer spriteRenderer;
    public TileFrameAnimator tileFrameAnimator;
    public TileSelectable tileSelectable;
    public List<TileDecoration> tileDecorations = new List<TileDecoration>();

    public int column;
    public int row;
    public TileState state;
    /// <summary>
    /// A tile just dealt by a spawner keeps its cell until it has reached it, so the cells below
    /// cannot pull it away while it is still above the board.
    /// </summary>
    public bool pullLocked;
    /// <summary>
    /// Set once the tile is hit and on its way out; it no longer matches.
    /// </summary>
    public bool isExploded;

    private float speed;

    public GridTile grid { get; private set; }

    /// <summary>
    /// The kind the tile matches and counts as; a bomb's is its colour.
    /// </summary>
    public virtual TileData tileData
    {
        get { return Kind; }
    }

    /// <summary>
    /// The kind the tile was made as, which the board's counts follow.
    /// </summary>
    protected TileData Kind
    {
        get { return entityBehaviourData != null ? entityBehaviourData.entityData as TileData : null; }
    }

    public TileEntityData TileEntityData
    {
        get { return entityBehaviourData as TileEntityData; }
    }

    public virtual bool IsExplosive
    {
        get { return false; }
    }

    public GameObject ExplosionEffectPrefab
    {
        get { return TileEntityData != null ? TileEntityData.ExplosionPrefab : null; }
    }

    public bool IsMoving
    {
        get { return state != TileState.NONE; }
    }

    public virtual Tile Init(TileData td)
    {
        InitBool();
        SetTileEntityData(new TileEntityData(td));
        return this;
    }

    protected virtual void InitBool()
    {
        isExploded = false;
        pullLocked = false;
        state = TileState.NONE;
        speed = 0;
        grid = null;
    }

    public virtual void SetTileEntityData(EntityBehaviourData enData, bool spriteOnly = false)
    {
        if (!spriteOnly)
        {
            SetEntityData(enData);
        }
        RefreshColorTile();
    }

    /// <summary>
    /// Turns the tile into another kind where it stands, keeping the board's counts right.
    /// </summary>
    public virtual void SetTileData(TileData td)
    {
        _boardPool.AddTileOnBoardCount(Kind, -1);
        entityBehaviourData.entityData = td;
        _boardPool.AddTileOnBoardCount(td, 1);
        RefreshColorTile();
    }

    public void RefreshColorTile()
    {
        if (spriteRenderer != null && entityBehaviourData != null)
        {
            spriteRenderer.sprite = tileData != Kind ? tileData.Sprite : entityBehaviourData.Sprite;
        }
    }

    public void SetGrid(GridTile gridTile)
    {
        grid = gridTile;
    }

    /// <summary>
    /// Gives the tile its cell. warp puts it there at once; otherwise it moves there, from rest
    /// when it was just dealt (respawn).
    /// </summary>
    public void SetCoordinate(int column, int row, bool warp, bool respawn)
    {
        this.column = column;
        this.row = row;
        gameObject.name = "Tile " + column + "," + row;
        if (warp)
        {
            transform.position = _matchThreeSetting.GetTilePosition(column, row);
            state = TileState.NONE;
        }
        else if (respawn)
        {
            speed = 0;
            state = TileState.RESPAWN;
        }
        else if (state == TileState.NONE)
        {
            state = TileState.DROP;
        }
    }

    public void OnSwap()
    {
        speed = 0;
        state = TileState.SWAP;
    }

    /// <summary>
    /// Exchanges the cells of two tiles; with warp they are put there at once.
    /// </summary>
    public static void SwapTilePosition(Tile tile1, Tile tile2, bool warp)
    {
        int column = tile1.column, row = tile1.row;
        GridTile grid1 = tile1.grid, grid2 = tile2.grid;
        tile1.SetCoordinate(tile2.column, tile2.row, warp, false);
        tile2.SetCoordinate(column, row, warp, false);
        grid2.SetTile(tile1);
        grid1.SetTile(tile2);
    }

    /// <summary>
    /// Moves toward the cell, speeding up from tileSpeed by tileAcceleration up to maxSpeed; a tile
    /// that fell lands with a bounce.
    /// </summary>
    protected virtual void Update()
    {
        if (state == TileState.NONE)
        {
            return;
        }
        Vector3 target = _matchThreeSetting.GetTilePosition(column, row);
        speed = Mathf.Min(_matchThreeSetting.maxSpeed, Mathf.Max(speed, _matchThreeSetting.tileSpeed) + _matchThreeSetting.tileAcceleration * Time.deltaTime);
        transform.position = Vector3.MoveTowards(transform.position, target, speed * Time.deltaTime);
        if (transform.position == target)
        {
            bool fell = state == TileState.DROP || state == TileState.RESPAWN;
            state = TileState.NONE;
            pullLocked = false;
            speed = 0;
            if (fell && tileFrameAnimator != null)
            {
                tileFrameAnimator.Drop();
            }
            if (grid != null)
            {
                grid.AssignTile(this);
            }
        }
    }

    public void SetSelectable(bool selectable)
    {
        if (tileSelectable != null)
        {
            tileSelectable.SetIsSelectable(selectable);
        }
    }

    public virtual void AnimateSelected(bool selected)
    {
        if (tileSelectable != null)
        {
            tileSelectable.AnimateSelected(selected);
        }
    }

    public bool IsUseFrame()
    {
        return tileFrameAnimator != null;
    }

    public int GetSpriteRendererSortingIndex()
    {
        return spriteRenderer != null ? spriteRenderer.sortingOrder : 0;
    }

    public bool HasDecoration()
    {
        return tileDecorations.Count > 0;
    }

    public bool IsEntityMatchable()
    {
        return tileData != null && tileData.matchable;
    }

    public bool IsMatchable()
    {
        return IsEntityMatchable() && !isExploded;
    }

    /// <summary>
    /// Kinds that never match break when a match is made next to them, unless nothing but their element clears them.
    /// </summary>
    public bool IsDestroyByAdjacent()
    {
        return tileData != null && !tileData.matchable && !tileData.immortal;
    }

    /// <summary>
    /// A decorated tile is held where it is, whether by a swap or by a fall.
    /// </summary>
    public bool IsMoveable(bool bySwap)
    {
        return !isExploded && !HasDecoration();
    }

    public bool IsTileSame(Tile other)
    {
        return other != null && IsMatchable() && other.IsMatchable() && tileData == other.tileData;
    }

    public bool IsAdjacentWith(Tile other)
    {
        return Mathf.Abs(column - other.column) + Mathf.Abs(row - other.row) == 1;
    }

    /// <summary>
    /// The tile in the next cell on that side (SELF: this one); with SAME only one of this kind.
    /// </summary>
    public Tile GetNeighbourTile(NeighbourDirection direction, TileCompareOption option)
    {
        int c = column, r = row;
        switch (direction)
        {
            case NeighbourDirection.TOP: r--; break;
            case NeighbourDirection.BOTTOM: r++; break;
            case NeighbourDirection.LEFT: c--; break;
            case NeighbourDirection.RIGHT: c++; break;
        }
        if (c < 0 || r < 0 || c >= _grids.Count || r >= _grids[c].Count)
        {
            return null;
        }
        Tile neighbour = _grids[c][r].tile;
        if (neighbour == null || (option == TileCompareOption.SAME && !IsTileSame(neighbour)))
        {
            return null;
        }
        return neighbour;
    }

    /// <summary>
    /// The other tiles of the lines of three or more that run through this tile, across and down
    /// (both for an L or T), or null when there is none. Without includeMoving, tiles still on
    /// their way count for nothing.
    /// </summary>
    public Solution CheckMatch(bool includeMoving)
    {
        if (!IsMatchable() || (IsMoving && !includeMoving))
        {
            return null;
        }
        Solution solution = null;
        NeighbourDirection[][] axes = {
            new[] { NeighbourDirection.LEFT, NeighbourDirection.RIGHT },
            new[] { NeighbourDirection.TOP, NeighbourDirection.BOTTOM } };
        foreach (NeighbourDirection[] axis in axes)
        {
            List<Tile> line = new List<Tile>();
            foreach (NeighbourDirection direction in axis)
            {
                for (Tile t = GetNeighbourTile(direction, TileCompareOption.SAME); t != null && (includeMoving || !t.IsMoving); t = t.GetNeighbourTile(direction, TileCompareOption.SAME))
                {
                    line.Add(t);
                }
            }
            if (line.Count >= 2)
            {
                solution = solution ?? new Solution();
                line.ForEach(solution.TryToAddTile);
            }
        }
        return solution;
    }

    /// <summary>
    /// Takes the tile off the board: a decoration takes the hit instead unless force is set, and an immortal kind
    /// stays. The tile counts for the goals at once (its goal panel redraws when the goal pop reaches it), leaves its
    /// cell, and goes back to the pool when its match animation ends. Unless selfOnly, neighbours that break by an
    /// adjacent match break too.
    /// </summary>
    public virtual void Despawn(TileEntityData despawner, bool selfOnly, bool force = false, bool disappear = true, NeighbourDirection matchDirection = NeighbourDirection.SELF, Tile swapPair = null)
    {
        if (grid == null || isExploded || tileData.immortal)
        {
            return;
        }
        if (!force && HasDecoration())
        {
            TileDecoration decoration = tileDecorations[tileDecorations.Count - 1];
            if (decoration.Despawn(despawner))
            {
                tileDecorations.Remove(decoration);
                _goalObjectPool.Respawn(transform, decoration.tileDecorationData);
                RefreshDecoration();
            }
            return;
        }
        isExploded = true;
        Leave(despawner, selfOnly, disappear);
    }

    protected void Leave(TileEntityData despawner, bool selfOnly, bool disappear)
    {
        grid.SetTile(null);
        grid.Despawn(false);
        _goalObjectPool.Respawn(transform, tileData);
        _goalObjectSignal.Fire(tileData);
        _tileDespawnedSignal.Fire(this, despawner);
        if (!selfOnly)
        {
            foreach (NeighbourDirection direction in new[] { NeighbourDirection.TOP, NeighbourDirection.BOTTOM, NeighbourDirection.LEFT, NeighbourDirection.RIGHT })
            {
                Tile neighbour = GetNeighbourTile(direction, TileCompareOption.ALL);
                if (neighbour != null && neighbour.IsDestroyByAdjacent())
                {
                    neighbour.Despawn(despawner, true);
                }
            }
        }
        if (tileFrameAnimator != null)
        {
            tileFrameAnimator.Match(disappear, true);
        }
        else
        {
            RealDisappear(disappear, true);
        }
    }

    /// <summary>
    /// Takes off the board a kind that nothing else clears (a clover reaching its receiver, a tile leaving by an
    /// exit), counting it for the goals.
    /// </summary>
    public void ForceDespawnImmortal(bool disappear = false)
    {
        isExploded = true;
        _goalObjectPool.Respawn(transform, tileData);
        _goalObjectSignal.Fire(tileData);
        _tileDespawnedSignal.Fire(this, null);
        RealDisappear(disappear, true);
    }

    /// <summary>
    /// Leaves the board at once, with no goal counted (a bomb taken up by a combo, a rainbow when its blast is over).
    /// </summary>
    public void Disappear(bool disappear = true, bool fromDespawned = true)
    {
        isExploded = true;
        RealDisappear(disappear, fromDespawned);
    }

    /// <summary>
    /// Sets the tile off; only bombs blow up.
    /// </summary>
    public virtual void Explode(TileEntityData despawner, Tile swapPair, GridTile targetGrid)
    {
        foreach (ExplosionRadius radius in GetBaseBombRadius())
        {
            radius.Explode((ExplosiveTile)this, targetGrid ?? grid, swapPair);
        }
    }

    /// <summary>
    /// The blasts the tile sets off, made ready from the explosion pool.
    /// </summary>
    public virtual List<ExplosionRadius> GetBaseBombRadius()
    {
        return new List<ExplosionRadius>();
    }

    protected virtual void ReadjustDecorationsSortingIndex()
    {
        int index = IsUseFrame() ? tileFrameAnimator.GetSortingIndex() : GetSpriteRendererSortingIndex();
        foreach (TileDecoration decoration in tileDecorations)
        {
            decoration.SetSortingLayer(index + 1);
        }
    }

    /// <summary>
    /// Lays the decorations over the tile; one that hides the tile hides its look.
    /// </summary>
    public virtual void RefreshDecoration()
    {
        ReadjustDecorationsSortingIndex();
        spriteRenderer.enabled = !tileDecorations.Exists(decoration => decoration.tileDecorationData.hideTile);
    }

    /// <summary>
    /// The end of the match animation: the explosion effect, then back to the pool.
    /// </summary>
    public void RealDisappear(bool disappear, bool fromDespawned)
    {
        if (disappear && ExplosionEffectPrefab != null)
        {
            _dynamicPoolManager.SpawnObject(ExplosionEffectPrefab, transform.position);
        }
        DespawnTileOnly();
    }

    /// <summary>
    /// Back to the pool with no signal; column and row stay, so ChangeToTile can refill the cell.
    /// </summary>
    public void DespawnTileOnly()
    {
        if (grid != null && grid.tile == this)
        {
            grid.SetTile(null);
        }
        _boardPool.AddTileOnBoardCount(Kind, -1);
        grid = null;
        _grids.DestroyTile(this);
    }

    /// <summary>
    /// Puts a bomb of the scene's bomb kinds (by index) in this tile's cell, in this tile's colour.
    /// </summary>
    public ExplosiveTile TurnToExplosiveIndex(int index)
    {
        return TurnToNewExplosive(_matchThreeAssets.explosives[index], new SmartBomb { chosenTile = this });
    }

    /// <summary>
    /// Puts a bomb of the kind in this tile's cell: a stripe across the line of the match, in the colour of the
    /// smart bomb's tile.
    /// </summary>
    public ExplosiveTile TurnToNewExplosive(ExplosiveData explosiveData, SmartBomb sb)
    {
        ExplosiveTile bomb = (ExplosiveTile)ChangeToTile(explosiveData);
        if (bomb is StripeExplosiveTile)
        {
            ((StripeExplosiveTile)bomb).SetDirection(sb);
        }
        else
        {
            bomb.SetColorTile(sb.chosenTile.tileData);
        }
        return bomb;
    }

    /// <summary>
    /// Puts a new tile of another kind in this tile's cell and returns it.
    /// </summary>
    public Tile ChangeToTile(TileData td)
    {
        int c = column, r = row;
        Tile tile = _tileSpawnerSystem.ReusingTileForTileData(td);
        _boardPool.AddTileOnBoardCount(td, 1);
        tile.SetCoordinate(c, r, true, false);
        _grids[c][r].AssignTile(tile);
        return tile;
    }
}
