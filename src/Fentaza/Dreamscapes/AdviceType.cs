namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// Whether the booster advice window offers to use a booster the player has or to buy one.
    /// </summary>
    public enum AdviceType
    {
        USE,
        BUY
    }
}
