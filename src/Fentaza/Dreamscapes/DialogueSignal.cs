using Zenject;

namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// This will broadcast finished dialogue has been played to the any listener.
    /// </summary>
    public class DialogueFinishedSignal : Signal<DialogueFinishedSignal, string, bool>
    {
    }
    /// <summary>
    /// Carries a string and a bool, like DialogueFinishedSignal.
    /// </summary>
    public class FinishDialogueSignal : Signal<FinishDialogueSignal, string, bool>
    {
    }
}
