namespace Fentaza.Dreamscapes.Dynamics
{
    /// <summary>
    /// The kinds of interface button sound; UIAudioControlManager maps each to an audio item.
    /// </summary>
    public enum ButtonSoundType
    {
        NORMAL_BUTTON,
        OPEN_WINDOW,
        CLOSE_BUTTON,
        HAMMER_BUTTON,
        CONFIRM_DECORATION_BUTTON
    }
}
