using System.Collections.Generic;
using UnityEngine;

namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// A bomb kind: the blast it sets off (explosiveRadiusPrefab; range and MaxDistance for a plain blast around
    /// it), whether it takes a colour, and its frame animation (one per colour where a colour has its own).
    /// </summary>
    [CreateAssetMenu(menuName = "Match 3/Explosive Data")]
    public class ExplosiveData : TileData
    {
        public ExplosiveType explosiveType;
        public GameObject explosiveRadiusPrefab;
        public int range = 1;
        public bool requireColor;
        public RuntimeAnimatorController frameAnimator;
        public List<TileData> colors = new List<TileData>();
        public List<RuntimeAnimatorController> colorFrameAnimators = new List<RuntimeAnimatorController>();

        public int MaxDistance
        {
            get { return range; }
        }

        public RuntimeAnimatorController GetFrameAnimatorForColor(TileData color)
        {
            int index = colors.IndexOf(color);
            return index >= 0 ? colorFrameAnimators[index] : frameAnimator;
        }
    }
}
