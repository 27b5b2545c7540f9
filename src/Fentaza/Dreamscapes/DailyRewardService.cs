namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// The daily reward that the player claims from the game server once a day.
    /// </summary>
    public class DailyRewardService
    {
    }
}
