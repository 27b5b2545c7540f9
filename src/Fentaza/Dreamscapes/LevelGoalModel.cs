namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// A parsed level: its id, whether it is a hard one, and its content.
    /// </summary>
    public class LevelGoalModel
    {
        public string levelId;
        public bool isHardLevel;
        public LevelContentData levelContentData;
    }
}
