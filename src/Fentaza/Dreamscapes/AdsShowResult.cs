namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// How an ad show ended; NONE until it has an outcome.
    /// </summary>
    public enum AdsShowResult
    {
        NONE,
        NOT_READY,
        FINISHED,
        SKIPPED,
        FAILED
    }
}
