// Stand-in for UnityEngine.UI.RawImage: a UI element showing a texture.
namespace UnityEngine.UI
{
    /// <summary>Shows a texture (values only).</summary>
    public class RawImage : MaskableGraphic
    {
        [SerializeField] private Texture m_Texture;

        public Texture texture { get => m_Texture; set => m_Texture = value; }
    }
}
