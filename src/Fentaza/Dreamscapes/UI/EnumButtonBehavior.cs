namespace Fentaza.Dreamscapes.UI
{
    /// <summary>
    /// Navigation verb of a state change: push or go to a state (both go through UIModel.GoToState),
    /// or pop back to the state below the top.
    /// </summary>
    public enum EnumButtonBehavior
    {
        PushState,
        GoToState,
        PopState
    }
}
