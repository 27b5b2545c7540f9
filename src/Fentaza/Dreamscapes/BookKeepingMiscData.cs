using Zenject;

namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// Run-time flags that fit nowhere else.
    /// </summary>
    public class BookKeepingMiscData
    {
        [Inject] private PlayerLevelProgressSystem playerLevelProgressSystem;
        [Inject] private GameEconomyConfig gameEconomyConfig;

        /// <summary>
        /// The rate-us window is due at the start level, then every repeat levels after it.
        /// </summary>
        public bool ShouldShowRateUs()
        {
            int level = playerLevelProgressSystem.GetLevelValue();
            int start = gameEconomyConfig.miscRow.rateUsStartLevel;
            int repeat = gameEconomyConfig.miscRow.rateUsRepeatLevel;
            return level >= start && (level - start) % repeat == 0;
        }
    }
}
