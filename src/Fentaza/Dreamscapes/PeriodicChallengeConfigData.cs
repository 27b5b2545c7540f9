namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// The settings of a periodic challenge, beside its level rewards.
    /// </summary>
    [System.Serializable]
    public class PeriodicChallengeConfigData
    {
    }
}
