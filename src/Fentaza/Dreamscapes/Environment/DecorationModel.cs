/*
 * Holds one decoration's data as a ScriptableObject asset: classification strings and a variation
 * number, a facing direction, the prefab that carries its sprite, and particle effects. Looping
 * particles are gated by a serialized flag, which the Inspect attributes also use to show or hide
 * the related fields.
 */
using AdvancedInspector;
using CodeBureau;
using UnityEngine;
using UnityEngine.Serialization;

namespace Fentaza.Dreamscapes.Environment
{
    [CreateAssetMenu(fileName = "DecorationData", menuName = "Dreamscapes/Environment/Data/Decoration Data")]
    public class DecorationModel : ScriptableObject
    {
        public enum Direction
        {
            /// <summary>
            /// Each direction carries a short string code through the StringValue attribute.
            /// </summary>
            [StringValue("EMPTY")]
            Empty,
            [StringValue("NoDir")]
            None,
            [StringValue("N")]
            North,
            [StringValue("W")]
            West,
            [StringValue("S")]
            South,
            [StringValue("E")]
            East,
            [StringValue("NW")]
            NorthWest,
            [StringValue("NE")]
            NorthEast,
            [StringValue("SW")]
            SouthWest,
            [StringValue("SE")]
            SouthEast
        }

        public string Category;
        public string SubCategory;
        public string Part;
        public int Variation;
        public string FileName;

        [Descriptor(Name = "Direction")]
        public Direction ObjectDirection;

        public GameObject DecorationObject;

        /// <summary>
        /// Assets serialized with a ParticleObject field still load their value into this field.
        /// </summary>
        [FormerlySerializedAs("ParticleObject")]
        public DynamicPoolObject OneShotParticles;

        [SerializeField][Group("Looping Particles")]
        bool hasLoopingParticles;
        [SerializeField][Group("Looping Particles")][Inspect("HasLoopingParticles")]
        GameObject loopingParticles;
        [Group("Looping Particles")][SerializeField][Inspect("HasLoopingParticles")]
        Vector3 loopingParticlesLocalPosition;

        private Sprite previewIcon;
        [Inspect(1)]
        [PreviewSprite]
        public Sprite PreviewIcon
        {
            // Re-reads the sprite from the first SpriteRenderer on the decoration object or its
            // children on every access. When there is no object or renderer, the previously stored
            // icon, initially null, is returned.
            get
            {
                if (DecorationObject != null)
                {
                    var spriteRenderer = DecorationObject.GetComponentInChildren<SpriteRenderer>();

                    if (spriteRenderer != null)
                    {
                        previewIcon = spriteRenderer.sprite;
                    }
                }

                return previewIcon;
            }
        }

        public GameObject LoopingParticles { get { return loopingParticles; } }

        public Vector3 LoopingParticlesLocalPosition { get { return loopingParticlesLocalPosition; } }

        /// <summary>
        /// A set flag does not guarantee that LoopingParticles is assigned.
        /// </summary>
        public bool HasLoopingParticles()
        {
            return hasLoopingParticles;
        }
    }
}
