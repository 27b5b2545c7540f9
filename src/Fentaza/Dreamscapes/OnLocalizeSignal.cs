using Zenject;

namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// Fired with the language code once the display language changed.
    /// </summary>
    public class OnLocalizeSignal : Signal<OnLocalizeSignal, string>
    {
    }
}
