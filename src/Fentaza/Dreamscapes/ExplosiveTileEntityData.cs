namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// A bomb tile on the board, with the colour it matches as.
    /// </summary>
    [System.Serializable]
    public class ExplosiveTileEntityData : TileEntityData
    {
        public TileData tileColor;

        public ExplosiveTileEntityData()
        {
        }

        public ExplosiveTileEntityData(TileData tileData) : base(tileData)
        {
        }

        public ExplosiveData ExplosiveData
        {
            get { return entityData as ExplosiveData; }
        }
    }
}
