using UnityEngine;

namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// A tile that produces other tiles; like a multi-layer tile, entry hp - 1 is its look and explosion with hp left.
    /// </summary>
    [CreateAssetMenu(menuName = "Match 3/Tile Producer Data")]
    public class TileProducerData : MultiLayerTileData
    {
    }
}
