namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// The last decoration change, for analytics: where, for which quest and goal, the pick and the
    /// coins it cost.
    /// </summary>
    public class ChangeDecorationData
    {
        public string environmentId;
        public string questId;
        public global::Dreamscapes.Quest.Quest.GoalType goal;
        public int pickedDecorationIndex;
        public int coinUsed;
    }
}
