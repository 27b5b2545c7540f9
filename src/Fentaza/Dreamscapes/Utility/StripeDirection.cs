namespace Fentaza.Dreamscapes.Utility
{
    /// <summary>
    /// Whether a stripe bomb clears its row or its column.
    /// </summary>
    public enum StripeDirection
    {
        HORIZONTAL,
        VERTICAL
    }
}
