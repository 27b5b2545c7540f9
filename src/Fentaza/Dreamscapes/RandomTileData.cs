using System;

namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// A tile kind the board may deal at random, and how many of it may be on the board at once
    /// (-1: any number).
    /// </summary>
    [Serializable]
    public class RandomTileData
    {
        public TileData TileData;
        public int Limit = -1;

        public RandomTileData(TileData tileData, int limit = -1)
        {
            TileData = tileData;
            Limit = limit;
        }
    }
}
