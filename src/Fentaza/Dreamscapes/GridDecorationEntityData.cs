using UnityEngine;

namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// A decoration a level lays in a cell.
    /// </summary>
    [System.Serializable]
    public class GridDecorationEntityData : EntityBehaviourData
    {
        public GameObject ExplosionPrefab
        {
            get { return entityData is GridDecorationData ? ((GridDecorationData)entityData).particleExplosionPrefab : null; }
        }
    }
}
