namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// Quest progress: the active and finished quest ids, the quests not yet shown as new or
    /// finished, the last unlocked quest and the day the quest window was last shown.
    /// </summary>
    public class PlayerQuestData
    {
        public ObscuredStringReactiveCollection activeQuest = new ObscuredStringReactiveCollection();
        public ObscuredStringReactiveCollection finishedQuest = new ObscuredStringReactiveCollection();
        public ObscuredStringReactiveCollection unseenNewQuest = new ObscuredStringReactiveCollection();
        public ObscuredStringReactiveProperty unseenFinishQuest = new ObscuredStringReactiveProperty(string.Empty);
        public ObscuredStringReactiveProperty previousQuestId = new ObscuredStringReactiveProperty(string.Empty);
        public ObscuredIntReactiveProperty lastDayQuestShown = new ObscuredIntReactiveProperty(-1);
    }
}
