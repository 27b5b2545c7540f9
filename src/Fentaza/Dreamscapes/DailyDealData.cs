namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// A daily deal, sent with GlobalSignal.PurchaseDailyDealSignal when it is bought.
    /// </summary>
    public class DailyDealData
    {
    }
}
