namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// Daily deal state kept while the app runs; isUIShown marks that the home screen already
    /// showed the deal in this run.
    /// </summary>
    public class BookKeepingDailyDealData
    {
        public bool isUIShown;
    }
}
