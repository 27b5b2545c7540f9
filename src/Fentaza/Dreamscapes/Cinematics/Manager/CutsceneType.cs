namespace Fentaza.Dreamscapes.Cinematics.Manager
{
    /// <summary>
    /// Whether a quest's cutscene plays before the quest (pre) or after it is done (post).
    /// </summary>
    public enum CutsceneType
    {
        PreCutscene,
        PostCutscene
    }
}
