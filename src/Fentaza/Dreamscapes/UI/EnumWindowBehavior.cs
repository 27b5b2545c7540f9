namespace Fentaza.Dreamscapes.UI
{
    /// <summary>
    /// How a state treats the windows of the state below it: None keeps them shown, Replace hides them.
    /// </summary>
    public enum EnumWindowBehavior
    {
        None,
        Replace
    }
}
