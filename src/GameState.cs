/// <summary>
/// State of the match-three game loop; the last one is also kept across scenes
/// (BookKeepingLoadData.lastGameState).
/// </summary>
public enum GameState
{
    ON_START,
    ON_PLAYER_CHOOSE,
    ON_ANIMATION,
    ON_EXPLODE,
    ON_RESHUFFLE,
    ON_FINISHING,
    ON_WIN,
    ON_LOSE,
    ON_PAUSE,
    ON_IDLE_0,
    FREE_CONTROL,
    /// <summary>
    /// The board is the player's again.
    /// </summary>
    Run = ON_PLAYER_CHOOSE
}
