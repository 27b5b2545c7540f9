namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// The daily deal that the game server offers the player.
    /// </summary>
    public class DailyDealService
    {
    }
}
