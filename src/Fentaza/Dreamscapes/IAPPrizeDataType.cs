namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// The shop list a product belongs to.
    /// </summary>
    public enum IAPPrizeDataType
    {
        STANDARD,
        BUNDLE,
        VIP,
        PACK
    }
}
