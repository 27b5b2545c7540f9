namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// A click reported to analytics, sent with GlobalSignal.ClickLogSignal.
    /// </summary>
    public class ClickLogData
    {
    }
}
