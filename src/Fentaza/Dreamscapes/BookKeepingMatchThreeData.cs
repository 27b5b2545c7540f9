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
        /// Running out of the limit offers to play on before the level is lost; a forced loss does not.
        /// </summary>
        public bool CanPlayOn { get { return !forceLose; } }
        /// <summary>
        /// Times this level ran out with a play-on offered; what the next play-on costs follows it.
        /// </summary>
        public int loseCount;
        public int playOnCount;
        public bool isUsingPlayOnRewardedAds;
        /// <summary>
        /// The bonus coins collected so far after the level was won.
        /// </summary>
        public int bonusBombGold;

        /// <summary>
        /// How many goal items are still to collect, over all goals.
        /// </summary>
        public int GetGoalLeftCount()
        {
            int left = 0;
            foreach (GoalProgress goal in goalProgresses)
            {
                if (!goal.IsCompleted) left += goal.Target - goal.progress;
            }
            return left;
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
            bonusBombGold = 0;
        }

        /// <summary>
        /// Counts a collected bonus coin; only a won level pays them.
        /// </summary>
        public void TryToAddBonusBombGoldText(int coin, GameState gameState)
        {
            if (Win)
            {
                bonusBombGold += coin;
            }
        }
    }
}
