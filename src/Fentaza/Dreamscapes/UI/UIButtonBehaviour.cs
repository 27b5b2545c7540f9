/*
 * Forwards clicks on a Button to the injected UIEvent as a state change, and ignores clicks while
 * the bookkeeping data reports the UI as not interactable. The click listener is attached on
 * enable and removed on disable, and only when a button was assigned by Awake.
 */
using Zenject;
using UnityEngine;
using UnityEngine.UI;

namespace Fentaza.Dreamscapes.UI
{
    [RequireComponent(typeof(Button))]
    public class UIButtonBehaviour : MonoBehaviour
    {

        public Button button;

        public EnumButtonBehavior stateTransitionBehavior;
        public EnumState targetState;

        [InjectOptional]
        private UIEvent _UIEvent;
        [Inject]
        private BookKeepingUiData bookKeepingUiData;

        /// <summary>
        /// Captured once in Awake, so a button assigned later is never hooked up.
        /// </summary>
        bool isRefNull = false;

        bool isInTransition;

        /// <summary>
        /// Editor Reset fills button from the sibling Button that RequireComponent guarantees.
        /// </summary>
        void Reset()
        {
            Button localButton = GetComponent<Button>();
            if(localButton!=null)
            {
                button = localButton;
            }
        }

        void Awake()
        {
            isRefNull = button == null;
        }

        void OnEnable()
        {
            if (!isRefNull)
                button.onClick.AddListener(ButtonClickHandler);
        }

        void OnDisable()
        {
            if (!isRefNull)
                button.onClick.RemoveListener(ButtonClickHandler);
        }

        void ButtonClickHandler()
        {
            if (!bookKeepingUiData.IsInteractable)
                return;
            if (_UIEvent != null)
            {
                switch (stateTransitionBehavior)
                {
                    // PushState is handled exactly like GoToState: both request GoToState with
                    // targetState.
                    case EnumButtonBehavior.PushState:
                    case EnumButtonBehavior.GoToState:
                        _UIEvent.TriggerChangeActiveState(EnumButtonBehavior.GoToState, targetState, new ModalStruct());
                        break;
                    case EnumButtonBehavior.PopState:
                        // Popping needs no target, so EnumState.None is passed.
                        _UIEvent.TriggerChangeActiveState(EnumButtonBehavior.PopState, EnumState.None, new ModalStruct());
                        break;
                }
            }
        }
    }
}
