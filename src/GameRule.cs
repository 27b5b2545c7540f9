/// <summary>
/// The limit of a level: currentProgress is what is left of it (moves or seconds), and the level
/// is lost when nothing is left. Instance is the current level's.
/// </summary>
public abstract class GameRule
{
    public static GameRule Instance { get; private set; }

    public float currentProgress;

    protected GameRule()
    {
        Instance = this;
    }

    public bool CheckLose()
    {
        return currentProgress <= 0;
    }

    /// <summary>
    /// The player has made a move that matched.
    /// </summary>
    public virtual void UseMove()
    {
    }
}
