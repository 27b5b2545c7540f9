using System.Collections.Generic;

namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// State of the level being played, kept project-wide and set afresh when a board is built.
    /// </summary>
    public class BookKeepingMatchThreeData
    {
        public List<GoalProgress> goalProgresses = new List<GoalProgress>();
        public bool Win;
        public bool forceLose;
        public bool endTurnTriggered;
        /// <summary>
        /// Matches resolved since the player's last move, cascades included.
        /// </summary>
        public int solutionComboCount;
        public bool tutorialEnd = true;
        public bool onInGameBooster;
        /// <summary>
        /// Whether running out of the limit offers to play on before the level is lost.
        /// </summary>
        public bool CanPlayOn;
        /// <summary>
        /// Times this level ran out with a play-on offered; what the next play-on costs follows it.
        /// </summary>
        public int loseCount;
        public int playOnCount;
        public bool isUsingPlayOnRewardedAds;

        public int GetGoalLeftCount()
        {
            return goalProgresses.FindAll(goal => !goal.IsCompleted).Count;
        }

        public void StartLevel(List<Goal> goals)
        {
            goalProgresses = goals.ConvertAll(goal => new GoalProgress(goal));
            Win = false;
            forceLose = false;
            endTurnTriggered = false;
            solutionComboCount = 0;
            onInGameBooster = false;
            loseCount = 0;
            playOnCount = 0;
        }
    }
}
