using UnityEngine;
using Zenject;

namespace Fentaza.Dreamscapes.UI
{
    /// <summary>
    /// Front door of the UI state stack, on the UI prefab: each call fires the UI signal that
    /// UIEventHandler handles. The device back key fires PlayerBackButtonSignal.
    /// </summary>
    public class UIEvent : MonoBehaviour
    {
        [Inject] private ChangeStateSignal _changeStateSignal;
        [Inject] private ChangeWindowSignal _changeWindowSignal;
        [Inject] private SetModalSignal _setModalSignal;
        [Inject] private ShowModalSignal _showModalSignal;
        [Inject] private ShowUISignal _showUISignal;
        [Inject] private HideUISignal _hideUISignal;
        [Inject] private SetMainCanvasVisibilitySignal _setMainCanvasVisibilitySignal;
        [Inject] private PlayerBackButtonSignal _playerBackButtonSignal;

        void Update()
        {
            if (Input.GetKeyUp(KeyCode.Escape))
            {
                _playerBackButtonSignal.Fire();
            }
        }

        /// <summary>
        /// The state changes first; a modal request with an id then hands its content to the modal.
        /// </summary>
        public void TriggerChangeActiveState(EnumButtonBehavior buttonBehavior, EnumState targetState = EnumState.None, ModalStruct modalStruct = default)
        {
            _changeStateSignal.Fire(buttonBehavior, targetState);
            if (!string.IsNullOrEmpty(modalStruct.id))
            {
                _setModalSignal.Fire(modalStruct);
            }
        }

        public void TriggerChangeActiveWindow(bool shouldAffectInteractable)
        {
            _changeWindowSignal.Fire(shouldAffectInteractable);
        }

        public void ShowModal(EnumState targetState)
        {
            _showModalSignal.Fire(targetState);
        }

        public void ShowUIOnly(EnumState targetState)
        {
            _showUISignal.Fire(targetState);
        }

        public void HideUIOnly(EnumState targetState)
        {
            _hideUISignal.Fire(targetState);
        }

        public void TriggerSetMainCanvasVsibility(bool isVisible)
        {
            _setMainCanvasVisibilitySignal.Fire(isVisible);
        }
    }
}
