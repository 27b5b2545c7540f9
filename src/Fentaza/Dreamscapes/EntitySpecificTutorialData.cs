/*
 * A tutorial asset, created from the Match 3 tutorial data menu, that pairs one AbstractAssetData
 * with an icon, a sprite and a description.
 */
using UnityEngine;

namespace Fentaza.Dreamscapes {
    [CreateAssetMenu(menuName = "Match 3/Tutorial Data/Entity Specific Tutorial Data", fileName = "Entity Specific Tutorial Data", order = 8)]
    public class EntitySpecificTutorialData : ScriptableObject {
        public AbstractAssetData expectedEntityData;
        public Sprite tutorialIcon;
        public Sprite tutorialSprite;
        public string tutorialDescription;
    }
}
