namespace Fentaza.Dreamscapes.UI
{
    /// <summary>
    /// What the gown event window announces: the event started, ended with the count reached, or
    /// expired before it.
    /// </summary>
    public enum EnumGownResult
    {
        START,
        END,
        EXPIRED
    }
}
