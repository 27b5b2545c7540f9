using UnityEngine;

namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// A board element's look, lying across or standing up.
    /// </summary>
    [CreateAssetMenu(menuName = "Match 3/Sprite Adjusted Asset Data")]
    public class SpriteAdjustedAssetData : AbstractAssetData
    {
        public Sprite horizontalSprite;
        public Sprite verticalSprite;
    }
}
