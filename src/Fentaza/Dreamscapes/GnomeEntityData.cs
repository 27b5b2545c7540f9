using Fentaza.Dreamscapes.Editor;
#if UNITY_EDITOR
using UnityEditor;
#endif
using UnityEngine;
using UnityEngine.Assertions;

namespace Fentaza.Dreamscapes
{
    [System.Serializable]
    public class GnomeEntityData : EntityBehaviourData
    {
        public SpriteAdjustedAssetData GnomeAssetData
        {
            get
            {
                return entityData != null ? (SpriteAdjustedAssetData)entityData : null;
            }
        }
        public override Sprite Sprite
        {
            get
            {
                // Sprite choice follows the footprint's shape: a 3x1 or square gnome uses the
                // horizontal sprite, a 1x3 one the vertical sprite.
                return width >= height ? GnomeAssetData.horizontalSprite : GnomeAssetData.verticalSprite;
            }
        }
    }
}
