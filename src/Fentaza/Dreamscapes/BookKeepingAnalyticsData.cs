using System;

namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// Analytics context kept while the app runs: where the booster being granted comes from, and
    /// the day index used to compare dates.
    /// </summary>
    public class BookKeepingAnalyticsData
    {
        public AnalyticsConst.BoosterFrom boosterFrom;

        /// <summary>
        /// Whole days since 1970-01-01 of the given date, so two dates on the same day compare equal.
        /// </summary>
        public int GetDayCount(DateTime date)
        {
            return (int)(date.Date - DateTime.UnixEpoch.Date).TotalDays;
        }
    }
}
