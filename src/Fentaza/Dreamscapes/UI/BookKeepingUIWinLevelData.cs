using UniRx;

namespace Fentaza.Dreamscapes.UI
{
    /// <summary>
    /// Gown event state for the home screen: whether an event arrived that was not announced yet,
    /// and what the event window shows.
    /// </summary>
    public class BookKeepingUIWinLevelData
    {
        public bool isNewGownEvent;

        public ReactiveProperty<EnumGownResult> currentGownResult = new ReactiveProperty<EnumGownResult>();
    }
}
