namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// Where an offer bundle comes from.
    /// </summary>
    public enum OfferBundleTypes
    {
        ONLINE
    }
}
