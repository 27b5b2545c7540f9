using UnityEngine;
using Zenject;

namespace Fentaza.Dreamscapes.UI
{
    /// <summary>
    /// The quit-level confirmation panel of the match-three scene; closing it goes back to the state
    /// below.
    /// </summary>
    public class CanvasGUIQuitMatchThree : MonoBehaviour
    {
        [Inject] private UIEvent uiEvent;

        public void Close()
        {
            uiEvent.TriggerChangeActiveState(EnumButtonBehavior.PopState);
        }
    }
}
