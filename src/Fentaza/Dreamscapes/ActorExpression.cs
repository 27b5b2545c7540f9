namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// Expression of an actor's portrait; None shows no portrait.
    /// </summary>
    public enum ActorExpression
    {
        None,
        Normal
    }
}
