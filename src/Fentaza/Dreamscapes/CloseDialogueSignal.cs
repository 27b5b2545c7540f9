using Zenject;

namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// Tells that the dialogue window was closed.
    /// </summary>
    public class CloseDialogueSignal : Signal<CloseDialogueSignal>
    {
    }
}
