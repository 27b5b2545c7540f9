// Stand-in for UnityEngine.UI.Text: a UI label.
namespace UnityEngine.UI
{
    /// <summary>A label: its text (never null) and, from Graphic, its colour.</summary>
    public class Text : MaskableGraphic
    {
        [SerializeField] private string m_Text = "";

        public virtual string text { get => m_Text; set => m_Text = value ?? ""; }
    }
}
