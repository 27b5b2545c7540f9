/*
 * A tile list forming a match, kept free of duplicates when filled through TryToAddTile or
 * Combine.
 */
using System;
using System.Collections.Generic;

public class Solution : List<Tile>{
	public Solution(){}

	public void TryToAddTile(Tile tile)
	{
		if(!Contains(tile))
		{
			Add(tile);
		}
	}

	/// <summary>
	/// True if the tile has a match and either some tile here is the same kind and adjacent, or
	/// that match plus the tile shares a tile with this list; an empty list gives false.
	/// </summary>
	public bool ValidForCombine(Tile tile)
	{
		int count = Count;
		bool result = true;
		Solution newSolution = tile.CheckMatch(false);
		
		if (newSolution != null)
		{
			newSolution.Add(tile);
			for (int i = 0; i < count; i++)
			{
				result = this[i].IsTileSame(tile) && this[i].IsAdjacentWith(tile);
				result = result || Intersect(newSolution);
				if (result)
				{
					return true;
				}
			}
		}
		return false;
	}

	public void Combine(Solution other)
	{
		if (other != null)
		{
			int count = other.Count;
			for (int i = 0; i < count; i++)
			{
				TryToAddTile(other[i]);
			}
		}
	}

	public bool Intersect(Solution other)
	{
		int myCount = Count;
		int otherCount = other.Count;

		for (int i = 0; i < myCount; i++)
		{
			for (int j = 0; j < otherCount; j++)
			{
				if (this[i].Equals(other[j]))
				{
					return true;
				}
			}
		}
		return false;
	}
}
