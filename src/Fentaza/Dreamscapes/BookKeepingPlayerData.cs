using Zenject;

namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// Flags derived from the player's state for the home screen and the loadout.
    /// </summary>
    public class BookKeepingPlayerData
    {
        [Inject] private PlayerStateData playerStateData;
        [Inject] private GameEconomyConfig gameEconomyConfig;

        /// <summary>
        /// True once the player's level is past the last playable level.
        /// </summary>
        public bool IsMaxLevelReached
        {
            get { return playerStateData.level.Value > gameEconomyConfig.gameplayRow.maxPlayableLevelLimit; }
        }

        /// <summary>
        /// Announcements show on the home screen from the announcement level on.
        /// </summary>
        public bool ShouldShowAnnouncement
        {
            get { return playerStateData.level.Value >= gameEconomyConfig.miscRow.announcementUILevel; }
        }

        /// <summary>
        /// The win-level (gown) event shows from its live-ops level on.
        /// </summary>
        public bool ShouldShowWinLevelGown
        {
            get { return playerStateData.level.Value >= gameEconomyConfig.miscRow.winLevelGownLiveOpsLevel; }
        }

        /// <summary>
        /// No life left and no unlimited-life time running (counted down from its last update, as LifeSystem does).
        /// </summary>
        public bool IsPlayerLifeEmpty
        {
            get { return playerStateData.life.Value <= 0 && playerStateData.unlimitedLifeRemainingTime.Value - (DateTimeUtility.GetUnixTimestampNow() - playerStateData.unlimitedLifeLastUpdate.Value) <= 0; }
        }
    }
}
