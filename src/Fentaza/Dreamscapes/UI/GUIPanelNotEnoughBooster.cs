using UnityEngine;
using Zenject;

namespace Fentaza.Dreamscapes.UI
{
    /// <summary>
    /// The "not enough boosters" panel (state MoreHammer); closing it goes back to the state below.
    /// </summary>
    public class GUIPanelNotEnoughBooster : MonoBehaviour
    {
        [Inject] private UIEvent uiEvent;

        public void Close()
        {
            uiEvent.TriggerChangeActiveState(EnumButtonBehavior.PopState);
        }
    }
}
