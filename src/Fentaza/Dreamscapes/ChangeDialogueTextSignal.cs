using Zenject;

namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// Carries the next dialogue line for the typewriter to type.
    /// </summary>
    public class ChangeDialogueTextSignal : Signal<ChangeDialogueTextSignal, string>
    {
    }
}
