// Stand-in for UnityEngine.TextAsset: text loaded as an asset.
namespace UnityEngine
{
    /// <summary>A text asset; Resources makes one per text file.</summary>
    public class TextAsset : Object
    {
        private readonly string m_Text;

        public TextAsset() : this("")
        {
        }

        public TextAsset(string text)
        {
            m_Text = text ?? "";
        }

        public string text => m_Text;

        public override string ToString() => m_Text;
    }
}
