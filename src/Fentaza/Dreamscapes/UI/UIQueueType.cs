namespace Fentaza.Dreamscapes.UI
{
    /// <summary>
    /// What an entry of the home popup queue does when its turn comes: UI goes to its UI state, ENVIRONMENT changes the
    /// home's state, NONE only runs its actions.
    /// </summary>
    public enum UIQueueType
    {
        NONE,
        UI,
        ENVIRONMENT
    }
}
