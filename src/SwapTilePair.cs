using UnityEngine;

/// <summary>
/// A pair of tiles picked for a swap; either tile may be null until both are chosen.
/// </summary>
public class SwapTilePair {
	public Tile tile1;
	public Tile tile2;
	public SwapTilePair()
	{
	}
	
	public SwapTilePair(Tile t1, Tile t2)
	{
		tile1 = t1;
		tile2 = t2;
	}

	/// <summary>
	/// A swap needs both tiles present and adjacent; a null tile makes it invalid, not an
	/// exception.
	/// </summary>
	public bool IsSwapValid
	{
		get {
			if (tile1 != null && tile2 != null) {
				return tile1.IsAdjacentWith (tile2);
			} else {
				return false;
			}
		}
	}

	/// <summary>
	/// Swaps the tile pair position with handling whether to warp tile or to tween it to position
	/// </summary>
	/// <param name="warp">Set whether objects will warp or tween to position</param>
	public void SwapPosition(bool warp = false)
	{
		tile1.OnSwap();
		tile2.OnSwap();

		Tile.SwapTilePosition(tile1, tile2, warp);
	}
	
	/// <summary>
	/// False when the same tile was picked twice, so nothing would move.
	/// </summary>
	public bool WillBeSwapped()
	{
		return tile1 != tile2;
	}
	
	public bool ContainTile(Tile tile)
	{
		return tile1 == tile || tile2 == tile;
	}
	
	public bool HasExplosion
	{
		get{ 
			return (tile1 != null && tile1.IsExplosive) || (tile2 != null && tile2.IsExplosive); 
		}
	}
}
