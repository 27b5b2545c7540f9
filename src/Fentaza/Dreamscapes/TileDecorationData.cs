using System;
using System.Collections.Generic;
using UnityEngine;

namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// A kind of decoration laid over a tile, with a look and an explosion per hit point left.
    /// </summary>
    [CreateAssetMenu(menuName = "Match 3/Tile Decoration Data")]
    public class TileDecorationData : AbstractAssetData
    {
        [Serializable]
        public class TileDecorationAssetData
        {
            public Sprite tileDecorationFrontSprite;
            public Sprite tileDecorationBackSprite;
            public GameObject explosionPrefab;
        }

        public bool destroyableByExplosive = true;
        public bool hideTile;
        public RuntimeAnimatorController tileDecorationAnimator;
        /// <summary>
        /// Entry hp - 1 is the look with hp points left.
        /// </summary>
        public List<TileDecorationAssetData> tileDecorationAssetData = new List<TileDecorationAssetData>();

        public GameObject GetExplosionForHp(int hp)
        {
            return hp > 0 && hp <= tileDecorationAssetData.Count ? tileDecorationAssetData[hp - 1].explosionPrefab : null;
        }
    }
}
