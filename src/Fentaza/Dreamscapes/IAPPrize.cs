namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// One prize of a store product: what it gives and how much.
    /// </summary>
    [System.Serializable]
    public class IAPPrize : GenericReward
    {
    }
}
