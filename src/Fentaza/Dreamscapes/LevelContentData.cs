using System.Collections.Generic;

namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// What a level is played with: its board, its goals and its limit, in moves or, when
    /// timeLimit is above zero, in seconds.
    /// </summary>
    public class LevelContentData
    {
        public LevelData levelData;
        public List<Goal> goals = new List<Goal>();
        public int moveLimit;
        public float timeLimit;
    }
}
