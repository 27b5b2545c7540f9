namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// A cell that is part of a level's board; cells without one are holes.
    /// </summary>
    [System.Serializable]
    public class GridEntityData : EntityBehaviourData
    {
        /// <summary>
        /// The board's frame draws its outer corners at this cell.
        /// </summary>
        public bool isBordered = true;
    }
}
