namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// Who owns a booster count: bought by the player, or granted by the game.
    /// </summary>
    public enum PlayerBoosterSource
    {
        PLAYER,
        SYSTEM
    }
}
