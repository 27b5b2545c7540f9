using System.Collections.Generic;
using UnityEngine;

namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// A tile drawn in the colour of another tile kind: colorSprites[i] is its look for colors[i].
    /// </summary>
    [CreateAssetMenu(menuName = "Match 3/Colored Tile Data")]
    public class ColoredTileData : TileData
    {
        public List<TileData> colors = new List<TileData>();
        public List<Sprite> colorSprites = new List<Sprite>();

        /// <summary>
        /// Falls back to the tile's own sprite for a colour it has no look for.
        /// </summary>
        public Sprite GetSpriteForColor(TileData color)
        {
            int index = colors.IndexOf(color);
            return index >= 0 && index < colorSprites.Count ? colorSprites[index] : Sprite;
        }
    }
}
