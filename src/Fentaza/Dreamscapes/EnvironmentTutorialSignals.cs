using Zenject;

namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// The home tutorial's signals: a tutorial sequence or step to trigger, by id.
    /// </summary>
    public class EnvironmentTutorialSignals
    {
        public class SignalOnTriggerSequence : Signal<SignalOnTriggerSequence, string> { }
        public class SignalOnTriggerStep : Signal<SignalOnTriggerStep, string> { }
        public class SignalTriggerTutorialStep : Signal<SignalTriggerTutorialStep, string> { }
    }
}
