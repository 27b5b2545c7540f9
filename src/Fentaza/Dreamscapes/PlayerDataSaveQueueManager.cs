namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// Queues player-data saves; bound for the project, nothing queues through it yet.
    /// </summary>
    public class PlayerDataSaveQueueManager
    {
    }
}
