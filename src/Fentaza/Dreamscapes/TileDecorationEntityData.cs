using System.Runtime.Serialization;

namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// A decoration a level lays over a tile, with its hit points.
    /// </summary>
    [System.Serializable]
    public class TileDecorationEntityData : EntityBehaviourData
    {
        [DataMember] public int Hp = 1;

        public TileDecorationData TileDecorationData
        {
            get { return entityData as TileDecorationData; }
        }
    }
}
