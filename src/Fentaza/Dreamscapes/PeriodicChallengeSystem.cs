namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// The periodic challenges: the current one, the one last won and the one that expired.
    /// </summary>
    public class PeriodicChallengeSystem
    {
    }
}
