namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// What a prize or reward gives: coins, or seconds of unlimited lives.
    /// </summary>
    public enum IAPPrizeType
    {
        COIN,
        UNLIMITED_LIVES
    }
}
