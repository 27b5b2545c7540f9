namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// Grants one reward amount; bound for the project, no caller yet.
    /// </summary>
    public class RewardAmountClaimer
    {
    }
}
