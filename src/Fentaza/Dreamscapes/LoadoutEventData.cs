namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// The loadout of an event level, which also shows how far the player is in the event.
    /// </summary>
    public class LoadoutEventData : LoadoutData
    {
        public int progress;

        public LoadoutEventData(LevelGoalModel levelGoalModel, bool retry = false) : base(levelGoalModel, retry)
        {
        }

        public void SetProgress(int progress)
        {
            this.progress = progress;
        }
    }
}
