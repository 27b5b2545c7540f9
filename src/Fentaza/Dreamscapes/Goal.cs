namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// One goal of a level: what to remove (dataTarget), how (goalType) and how many (target).
    /// </summary>
    public class Goal
    {
        public GoalType goalType;
        public AbstractAssetData dataTarget;
        public int target;

        public Goal(GoalType goalType, AbstractAssetData dataTarget, int target)
        {
            this.goalType = goalType;
            this.dataTarget = dataTarget;
            this.target = target;
        }
    }
}
