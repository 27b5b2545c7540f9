namespace BaseC
{
    /// <summary>
    /// Marks the owner of a game's state flow; BasicGameController is the match-three one.
    /// </summary>
    public interface IGameController
    {
    }
}
