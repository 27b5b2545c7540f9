// Stand-in for UnityEngine.Sprite: a named region of a texture with its pixels-per-unit.
namespace UnityEngine
{
    /// <summary>
    /// A sprite: a region of a texture, and pixelsPerUnit.
    /// Resources makes placeholders through the parameterless constructor and then names them: a placeholder
    /// is 100 x 100 pixels at 100 pixels per unit (one world unit square), on a blank
    /// texture of its own size and name.
    /// </summary>
    public class Sprite : Object
    {
        private Texture2D m_Texture;
        private Rect m_Rect = new Rect(0f, 0f, 100f, 100f);
        private float m_PixelsPerUnit = 100f;

        protected Sprite()
        {
        }

        /// <summary>A sprite on a region of a texture (the pivot is not kept).</summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f)
        {
            return new Sprite
            {
                m_Texture = texture,
                m_Rect = rect,
                m_PixelsPerUnit = pixelsPerUnit,
                name = texture != null ? texture.name : "",
            };
        }

        /// <summary>The texture; a placeholder sprite gets a blank one of its size and name on first use.</summary>
        public Texture2D texture
        {
            get
            {
                if (ReferenceEquals(m_Texture, null))
                    m_Texture = new Texture2D((int)m_Rect.width, (int)m_Rect.height) { name = name };
                return m_Texture;
            }
        }

        public float pixelsPerUnit => m_PixelsPerUnit;
    }
}
