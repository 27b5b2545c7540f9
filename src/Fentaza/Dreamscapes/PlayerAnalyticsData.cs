namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// Analytics counters kept with the save: sessions, purchases and the last win-streak event.
    /// </summary>
    public class PlayerAnalyticsData
    {
        public ObscuredIntReactiveProperty sessionCount = new ObscuredIntReactiveProperty(0);
        public ObscuredIntReactiveProperty iapCount = new ObscuredIntReactiveProperty(0);
        public ObscuredStringReactiveProperty lastWinStreakId = new ObscuredStringReactiveProperty(string.Empty);
    }
}
