/*
 * A tutorial settings asset. For each of three groups, Scaled, Constant and World, it holds an
 * optional mask prefab, an optional graphic prefab and a black-mask flag, and it also has an Id.
 */
using UnityEngine;

namespace Fentaza.Dreamscapes
{
    [CreateAssetMenu(menuName = "Match 3/Tutorial Data/Common Tutorial Data", fileName = "Common Tutorial Data", order = 7)]
    public class TutorialData : ScriptableObject
    {
        [Header("Scaled")]
        [UnityEngine.Serialization.FormerlySerializedAs("additionalMaskPrefab")]
        public GameObject additionalMaskPrefabScaled;
        [UnityEngine.Serialization.FormerlySerializedAs("additionalGraphicPrefab")]
        public GameObject additionalGraphicPrefabScaled;
        [UnityEngine.Serialization.FormerlySerializedAs("showBlackMask")]
        public bool showBlackMaskScaled;
        [Header("Constant")]
        public GameObject additionalMaskPrefabConstant;
        public GameObject additionalGraphicPrefabConstant;
        public bool showBlackMaskConstant;
        [Header("World")]
        public GameObject additionalMaskPrefabWorld;
        public GameObject additionalGraphicPrefabWorld;
        public bool showBlackMaskWorld;

        public string Id
        {
            get
            {
                // A null or empty id falls back to the asset's name, so an asset named "Intro"
                // that has no id gets the Id "Intro".
                return string.IsNullOrEmpty(id) ? name : id;
            }
        }

        [Space]
        [SerializeField]
        private string id;
    }
}
