using System.Collections.Generic;
using UnityEngine;

namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// A tile that produces other tiles; entry hp - 1 is its look and explosion with hp left.
    /// </summary>
    [CreateAssetMenu(menuName = "Match 3/Tile Producer Data")]
    public class TileProducerData : TileData
    {
        public List<Sprite> hpSprites = new List<Sprite>();
        public List<GameObject> hpExplosionPrefabs = new List<GameObject>();

        public Sprite GetSpriteForHp(int hp)
        {
            return hp > 0 && hp <= hpSprites.Count ? hpSprites[hp - 1] : Sprite;
        }

        public GameObject GetExplosionPrefabForHp(int hp)
        {
            return hp > 0 && hp <= hpExplosionPrefabs.Count ? hpExplosionPrefabs[hp - 1] : matchExplosionPrefab;
        }
    }
}
