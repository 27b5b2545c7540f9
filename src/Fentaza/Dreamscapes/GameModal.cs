namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// The modal the match-three screen shows, if any.
    /// </summary>
    public enum GameModal
    {
        NONE,
        DIALOG_PLAYON
    }
}
