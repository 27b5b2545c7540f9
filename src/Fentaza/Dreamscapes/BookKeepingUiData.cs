using UniRx;

namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// UI flags shared by windows while the app runs: the language picked but not yet applied,
    /// whether input and the back button are allowed, why progress is capped, and the win-streak
    /// reward on show.
    /// </summary>
    public class BookKeepingUiData
    {
        public string currentChosenLanguageCode;
        public bool IsInteractable = true;
        public bool IsBackButtonEnabled = true;
        public ReactiveProperty<ProgressMaxReason> progressMaxReason = new ReactiveProperty<ProgressMaxReason>();
        public ReactiveProperty<WinStreakRewardActionData> currentWinStreakActionData = new ReactiveProperty<WinStreakRewardActionData>();
    }
}
