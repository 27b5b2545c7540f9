/// <summary>
/// The state flow of the level being played; Instance is the current level's.
/// </summary>
public class GameController : BasicGameController
{
    public static GameController Instance { get; private set; }

    public bool gameStarted { get; private set; }

    public GameController()
    {
        Instance = this;
    }

    /// <summary>
    /// The first settled board hands over to the player.
    /// </summary>
    public void StartGame()
    {
        gameStarted = true;
        ChangeGameState(GameState.ON_PLAYER_CHOOSE);
    }
}
