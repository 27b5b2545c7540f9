using UnityEngine.Events;

namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// UI state of the match-three screen: the modal on show, and the event the back button raises
    /// for it.
    /// </summary>
    public class GameplayUIStateManager
    {
        public GameModal currentModal = GameModal.NONE;
        public UnityEvent OnBackButtonEvent = new UnityEvent();
    }
}
