using RedBlueGames.Tools.TextTyper;
using UnityEngine;

namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// A UI text that types its lines out through the TextTyper on the same object.
    /// </summary>
    public class AnimatedText : MonoBehaviour
    {
        private TextTyper typer;

        public TextTyper Typer
        {
            get
            {
                if (typer == null)
                    typer = GetComponent<TextTyper>();
                return typer;
            }
        }

        public void TypeText(string text, float printDelay)
        {
            Typer.TypeText(text, printDelay);
        }

        /// <summary>
        /// Shows the whole line at once.
        /// </summary>
        public void FinishText()
        {
            Typer.Skip();
        }
    }
}
