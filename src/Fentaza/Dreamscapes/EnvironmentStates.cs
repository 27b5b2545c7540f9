namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// The states of the home's quest flow (EnvironmentStateHandler keeps one active).
    /// </summary>
    public enum EnvironmentStates
    {
        Default,
        FirstInit,
        Decorate,
        DecorateEditMode,
        Fix,
        EndDay,
        Dialogue
    }
}
