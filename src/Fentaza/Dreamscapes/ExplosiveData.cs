using UnityEngine;

namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// A bomb kind; how it explodes lies with its tile.
    /// </summary>
    [CreateAssetMenu(menuName = "Match 3/Explosive Data")]
    public class ExplosiveData : TileData
    {
        public ExplosiveType explosiveType;
    }
}
