namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// The product a shop row is compared with, and its price, for the discount shown.
    /// </summary>
    public class ParentIAPViewModel
    {
        public string IapID;
        public string LocalPrice;

        public ParentIAPViewModel(string iapID, string localPrice)
        {
            IapID = iapID;
            LocalPrice = localPrice;
        }
    }
}
