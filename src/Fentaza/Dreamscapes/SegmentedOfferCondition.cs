namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// A condition a player must meet for an offer bundle.
    /// </summary>
    public class SegmentedOfferCondition
    {
    }
}
