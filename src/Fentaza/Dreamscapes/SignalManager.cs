/*
 * Declares the Zenject signal types for UI state changes: the first carries a button behavior and
 * a target state, the other two carry only a state.
 */
using Zenject;
using Fentaza.Dreamscapes.UI;

namespace Fentaza.Dreamscapes
{
    //Environment
    public class UIModelStateChangedSignal : Signal<UIModelStateChangedSignal, EnumButtonBehavior, EnumState> { }
    public class ShowUISignal : Signal<ShowUISignal, EnumState> { }
    public class HideUISignal : Signal<HideUISignal, EnumState> { }
}
