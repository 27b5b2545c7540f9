using System;

namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// Two tile kinds that flip into each other.
    /// </summary>
    [Serializable]
    public class FlipPair
    {
        public TileData first;
        public TileData second;

        /// <summary>
        /// The other kind of the pair, or null when tileData is in neither place.
        /// </summary>
        public TileData GetFlipPair(TileData tileData)
        {
            if (tileData == null) return null;
            if (tileData == first) return second;
            if (tileData == second) return first;
            return null;
        }
    }
}
