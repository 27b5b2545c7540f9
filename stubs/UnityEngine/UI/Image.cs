// Stand-in for UnityEngine.UI.Image: a UI sprite with its draw type and fill amount.
namespace UnityEngine.UI
{
    /// <summary>Shows a sprite (values only): type, and fillAmount in [0, 1] for Filled images.</summary>
    public class Image : MaskableGraphic
    {
        public enum Type
        {
            Simple,
            Sliced,
            Tiled,
            Filled,
        }

        [SerializeField] private Sprite m_Sprite;
        [SerializeField] private Type m_Type = Type.Simple;
        [SerializeField] private float m_FillAmount = 1f;

        public Sprite sprite { get => m_Sprite; set => m_Sprite = value; }

        public Type type { get => m_Type; set => m_Type = value; }

        public float fillAmount { get => m_FillAmount; set => m_FillAmount = Mathf.Clamp01(value); }
    }
}
