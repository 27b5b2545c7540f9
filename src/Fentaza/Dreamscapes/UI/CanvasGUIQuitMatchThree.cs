using UnityEngine;
using Zenject;

namespace Fentaza.Dreamscapes.UI
{
    /// <summary>
    /// The quit-level confirmation panel of the match-three scene: quitting leaves the level, lost; closing
    /// it goes back to the state below.
    /// </summary>
    public class CanvasGUIQuitMatchThree : MonoBehaviour
    {
        [Inject] private UIEvent uiEvent;
        [Inject] private QuitSystem quitSystem;

        public void Quit()
        {
            quitSystem.QuitFromMatchThree();
        }

        public void Close()
        {
            uiEvent.TriggerChangeActiveState(EnumButtonBehavior.PopState);
        }
    }
}
