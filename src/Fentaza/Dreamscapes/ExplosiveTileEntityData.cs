namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// A bomb tile placed on the board; what it clears lies with the bomb kinds.
    /// </summary>
    [System.Serializable]
    public class ExplosiveTileEntityData : TileEntityData
    {
        public ExplosiveTileEntityData()
        {
        }

        public ExplosiveTileEntityData(TileData tileData) : base(tileData)
        {
        }
    }
}
