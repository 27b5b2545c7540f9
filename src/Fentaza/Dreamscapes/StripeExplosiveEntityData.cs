using Fentaza.Dreamscapes.Utility;

namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// A stripe bomb on the board, with the line it clears.
    /// </summary>
    [System.Serializable]
    public class StripeExplosiveEntityData : ExplosiveTileEntityData
    {
        public StripeDirection stripeDirection;

        public StripeExplosiveEntityData(TileData tileData) : base(tileData)
        {
        }
    }
}
