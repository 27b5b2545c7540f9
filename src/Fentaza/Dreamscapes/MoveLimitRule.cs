namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// A level played in a number of moves; each move that matches costs one.
    /// </summary>
    public class MoveLimitRule : GameRule
    {
        public MoveLimitRule(LevelContentData levelContentData)
        {
            currentProgress = levelContentData.moveLimit;
        }

        public override void UseMove()
        {
            currentProgress--;
        }
    }
}
