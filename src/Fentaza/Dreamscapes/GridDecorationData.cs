using UnityEngine;

namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// A kind of decoration laid in a cell; breaking it leaves nextGridDecoration, if any.
    /// </summary>
    [CreateAssetMenu(menuName = "Match 3/Grid Decoration Data")]
    public class GridDecorationData : AbstractAssetData
    {
        public bool destroyable = true;
        public GridDecorationData nextGridDecoration;
        public GameObject particleExplosionPrefab;
    }
}
