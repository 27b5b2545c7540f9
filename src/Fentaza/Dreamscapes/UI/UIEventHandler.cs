/*
 * Routes UI signals to the UI model and animates the resulting window changes. While the component
 * is enabled it listens to state, window, tab, modal, visibility, back-button and show/hide
 * signals. State handlers update uiModel first and then ask uiEvent to run a window change.
 * HandleChangeActiveWindow consumes the model's pending enter and remove lists, hides leaving
 * windows, shows entering ones, waits briefly and reports the finished transition through the
 * static events. Input on every canvas group can be switched off for the length of that animation,
 * and the back button is mapped to a per-state action by the active state's name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fentaza.Dreamscapes;
using Fentaza.Dreamscapes.UI;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UniRx;
using UniRx.Triggers;
using Zenject;

namespace Fentaza.Dreamscapes.UI
{
	public class UIEventHandler : MonoBehaviour
	{
		/// <summary>
		/// These static events let listeners hear about finished transitions without a reference to
		/// this component; HandleChangeActiveWindow raises them when a transition completes, the
		/// hide event for the previous state first and then the show event for the new one.
		/// </summary>
		public delegate void OnUiTransitionEvent(UIState window);
		public static event OnUiTransitionEvent OnUiShowFinishedEvent;
		public static event OnUiTransitionEvent OnUiHideFinishedEvent;

		/// <summary>
		/// The event is raised only when a handler is attached, so a call with no subscribers does
		/// nothing; OnUiHideFinished below works the same way.
		/// </summary>
		public static void OnUiShowFinished(UIState state)
		{
			if (OnUiShowFinishedEvent != null)
			{
				OnUiShowFinishedEvent(state);
			}
		}

		public static void OnUiHideFinished(UIState state)
		{
			if (OnUiHideFinishedEvent != null)
			{
				OnUiHideFinishedEvent(state);
			}
		}

		[Inject] private DiContainer container;
		[Inject] private UIModel uiModel;
		[Inject] private UIEvent uiEvent;
		[Inject] private BookKeepingUiData bookkeepingUIData;
		[Inject] private Zenject.ZenjectSceneLoader sceneLoader;

		[Inject] private ChangeStateSignal _changeStateSignal;
		[Inject] private ChangeWindowSignal _changeWindowSignal;
		[Inject] private ChangeTabSignal _changeTabSignal;
		[Inject] private SetModalSignal _setModalSignal;
		[Inject] private SetMainCanvasVisibilitySignal _setMainCanvasVisibilitySignal;
		[Inject] private PlayerBackButtonSignal _playerBackButtonSignal;
		[Inject] private ShowModalSignal _showModalSignal; 
		[Inject] private CloseModalSignal _closeModalSignal;
		[Inject] private ShowUISignal _showUISignal;
		[Inject] private HideUISignal _hideUISignal;
		[Inject] private UIModelStateChangedSignal _uiModelStateChangedSignal;

        #region Temporary slaved api to UIManager
        /// <summary>
        /// Each of these properties calls container.Resolve on every access, so the object is
        /// looked up only when a back-button case needs it, and it must be bound in the container
        /// by then.
        /// </summary>
        private global::Dreamscapes.UI.DialogueUIController _dialogueController { get { return container.Resolve<global::Dreamscapes.UI.DialogueUIController>(); } }

        // Match Three
        private CanvasGUIGame _canvasMatchThreeGame { get { return container.Resolve<CanvasGUIGame>(); } }
        private CanvasGUIQuitMatchThree _canvasMatchThreeQuit { get { return container.Resolve<CanvasGUIQuitMatchThree>(); } }
        
        private CanvasGUILoadoutBooster _canvasGUILoadoutBooster { get { return container.Resolve<CanvasGUILoadoutBooster>(); } }

        private GUIPanelNotEnoughBooster _canvasPanelNotEnoughBooster { get { return container.Resolve<GUIPanelNotEnoughBooster>(); } }

        private MatchThreePostWinManager _matchThreePostWinManager { get { return container.Resolve<MatchThreePostWinManager>(); } }
        #endregion

        #region Temporary slaved api to UIManager
        private GUIPanelPlayOn _guiPanelPlayOn { get { return container.Resolve<GUIPanelPlayOn>(); } }
        #endregion

        #region Temporary slaved api to UIManager
        private ViewIntroCutscene _viewIntroCutscene  { get { return container.Resolve<ViewIntroCutscene>(); } }
        #endregion

        /// <summary>
        /// Every handler is subscribed here and the same set is removed in OnDisable, so a disabled
        /// component ignores all these signals and re-enabling does not add duplicate listeners.
        /// </summary>
        void OnEnable ()
		{
            _changeStateSignal.Listen(HandleChangeActiveState);
			_changeWindowSignal.Listen(HandleChangeActiveWindow);
			_changeTabSignal.Listen(HandleChangeActiveTab);

			_setMainCanvasVisibilitySignal.Listen(HandleSetCanvasMainVisibility);
			_playerBackButtonSignal.Listen(HandleBackButton);

			_showModalSignal.Listen(HandleShowModal);
			_closeModalSignal.Listen(HandleCloseModal);

			_showUISignal.Listen(HandleShowUI);
			_hideUISignal.Listen(HandleHideUI);
		}

		void OnDisable ()
		{
            _changeStateSignal.Unlisten(HandleChangeActiveState);
			_changeWindowSignal.Unlisten(HandleChangeActiveWindow);
			_changeTabSignal.Unlisten(HandleChangeActiveTab);

			_setMainCanvasVisibilitySignal.Unlisten(HandleSetCanvasMainVisibility);
			_playerBackButtonSignal.Unlisten(HandleBackButton);

			_showModalSignal.Unlisten(HandleShowModal);
			_closeModalSignal.Unlisten(HandleCloseModal);

			_showUISignal.Unlisten(HandleShowUI);
			_hideUISignal.Unlisten(HandleHideUI);
		}


		/// <summary>
		/// PushState and GoToState both go through uiModel.GoToState, which receives the behavior
		/// to tell them apart, while PopState ignores targetState. Any other behavior changes no
		/// state but still triggers a window change and fires the state-changed signal with the
		/// given values.
		/// </summary>
		public void HandleChangeActiveState(EnumButtonBehavior buttonBehavior, EnumState targetState)
		{
			switch (buttonBehavior)
			{
				case EnumButtonBehavior.PushState:
				case EnumButtonBehavior.GoToState:
					uiModel.GoToState(buttonBehavior, targetState);
					break;
				case EnumButtonBehavior.PopState:
					uiModel.PopState();
					break;
			}

			// The window change is requested only after the model update so that it sees the new
			// state; the state and modal handlers pass true, and the show/hide UI handlers pass
			// false.
			uiEvent.TriggerChangeActiveWindow(true);
			_uiModelStateChangedSignal.Fire(buttonBehavior, targetState);
		}

		public void HandleChangeActiveWindow(bool shouldAffectInteractable)
		{
			// The states are captured now because the finished events fire only after the
			// animation and delay, and by then the model may have moved on; this way the events
			// report the states of this transition.
			UIState prevStateCache = uiModel.prevState;
			UIState activeStateCache = uiModel.activeState;

			// With the flag set, every canvas group stops taking input until this transition's
			// completion callback turns it back on.
			if (shouldAffectInteractable)
			{
				SetUIInteractable(false);
			}

			List<IObservable<Unit>> exitObservables = new List<IObservable<Unit>>();
			List<IObservable<Unit>> enterObservables = new List<IObservable<Unit>>();

			// Remove duplicate window behaviors. Example would be the backgrounds!
			List<UIWindowBehaviour> removeModalWindows = new List<UIWindowBehaviour>();
			List<UIWindowBehaviour> removeWindows = new List<UIWindowBehaviour>();
			List<UIWindowBehaviour> enterWindows = new List<UIWindowBehaviour>();

			// The code works on copies of the pending lists so that the RemoveAll calls below drop
			// only the entries seen here, and any entries added to the model's lists afterwards
			// stay pending for the next change.
			List<UIState> tempRemoveModal = new List<UIState>(uiModel.PendingAnimateModalRemoveStates);
			List<UIState> tempRemoveState = new List<UIState>(uiModel.PendingAnimateRemoveStates);
			List<UIState> tempEnterState = new List<UIState>(uiModel.PendingAnimateEnterState);

			if (tempRemoveModal.Count > 0)
			{
				// A window that also belongs to the active state is left out of the hide list, so
				// a shared window such as a background stays on screen instead of hiding and
				// reshowing. For example, leaving a state with windows A and B for one with B and
				// C hides only A.
				removeModalWindows =
					tempRemoveModal
						.SelectMany(popState => popState.WindowBehaviours, (popState, windowBehaviour) => new {popState, windowBehaviour})
						.Where(a => !activeStateCache.WindowBehaviours.Contains(a.windowBehaviour))
						.Select(a => a.windowBehaviour)
						.ToList();
			}

			if (tempRemoveState.Count > 0)
			{
				removeWindows =
					tempRemoveState
						.SelectMany(popState => popState.WindowBehaviours, (popState, windowBehaviour) => new {popState, windowBehaviour})
						.Where(a => !activeStateCache.WindowBehaviours.Contains(a.windowBehaviour))
						.Select(a => a.windowBehaviour)
						.ToList();
			}

			if (tempEnterState.Count > 0)
			{
				// Except drops windows that are being hidden. Because it is a set operation, it
				// also collapses a window listed by several entering states into one show:
				// entering states with A, C and C, D show A, C and D once each.
				enterWindows = tempEnterState
					.SelectMany(enterState => enterState.WindowBehaviours, (enterState, windowBehaviour) => windowBehaviour)
					.Except(removeWindows)
					.ToList();
			}
				
			// Modal windows are queued for hiding before ordinary windows, and the streams are
			// only combined further down.
			for (int i = 0; i < removeModalWindows.Count; i++)
			{
				exitObservables.Add(UIWindowGroup.HideWindowStream(removeModalWindows[i]));
			}

			for (int i = 0; i < removeWindows.Count; i++)
			{
				exitObservables.Add(UIWindowGroup.HideWindowStream(removeWindows[i]));
			}

			for (int i = 0; i < enterWindows.Count; i++)
			{
				enterObservables.Add(UIWindowGroup.ShowWindowStream(enterWindows[i]));
			}

			uiModel.PendingAnimateModalRemoveStates.RemoveAll(x => tempRemoveModal.Contains(x));
			uiModel.PendingAnimateRemoveStates.RemoveAll(x => tempRemoveState.Contains(x));
			uiModel.PendingAnimateEnterState.RemoveAll(x => tempEnterState.Contains(x));

			// The transition first waits for every hide stream, then for every show stream, and
			// then runs a 0.2 second main-thread timer that ignores Time.timeScale, so the delay
			// still passes while the game is paused at a scale of 0. Only the timer's single value
			// reaches the subscriber.
			IObservable<long> transitionObservable = Observable.WhenAll(exitObservables)
				.SelectMany(
					exit => Observable.WhenAll(enterObservables), 
					(exit, enter) => new {exit, enter})
				.SelectMany(
					a => Observable.Timer(TimeSpan.FromSeconds(0.2f), Scheduler.MainThreadIgnoreTimeScale), 
					(a, delay) => delay);

			// On completion the hide event for the previous state is raised before the show event
			// for the new one, and input is restored only if this call took it away; on error the
			// message is only logged.
			transitionObservable.Subscribe(
				(onNext) => {
					OnUiHideFinished(prevStateCache);
					OnUiShowFinished(activeStateCache);
					if (shouldAffectInteractable)
					{
						SetUIInteractable(true);
					}
				}, 
				(onError) =>
				{
					Debug.LogError(onError.Message);
				}, 
				() => 
				{
				});
		}

		/// <summary>
		/// Unlike HandleCloseModal, opening a modal also reports a state change, tagged as
		/// GoToState with the modal's state.
		/// </summary>
		private void HandleShowModal (EnumState targetState)
		{
			uiModel.ShowModal(targetState);
			uiEvent.TriggerChangeActiveWindow(true);

			_uiModelStateChangedSignal.Fire(EnumButtonBehavior.GoToState, targetState);
		}

		private void HandleCloseModal() 
		{
			uiModel.ClearModal();
			uiEvent.TriggerChangeActiveWindow(true);
		}
			
		/// <summary>
		/// Show and hide UI pass false for the window-change flag, which the state and modal
		/// handlers set to true.
		/// </summary>
		private void HandleShowUI (EnumState targetState)
		{
			uiModel.ShowUIWindow(targetState);
			uiEvent.TriggerChangeActiveWindow(false);
		}

		private void HandleHideUI (EnumState targetState)
		{
			uiModel.HideUIWindow(targetState);
			uiEvent.TriggerChangeActiveWindow(false);
		}

		/// <summary>
		/// Sets interactable on every canvas group in the model and records the same value in
		/// bookkeepingUIData.IsInteractable, keeping the two in step.
		/// </summary>
		private void SetUIInteractable(bool IsInteractable)
		{
			for (int i = 0; i < uiModel.canvasGroup.Length; i++)
			{
				
				uiModel.canvasGroup[i].interactable = IsInteractable;
			}
			bookkeepingUIData.IsInteractable = IsInteractable;
		}

		/// <summary>
		/// Tab changes need no model update, because the tab behaviour refreshes its own game
		/// object.
		/// </summary>
		public void HandleChangeActiveTab(UITabBehaviour tabBehavior)
		{
			tabBehavior.UpdateGameObject();
		}

		/// <summary>
		/// Hiding sets alpha to 0 and turns off raycast blocking and interaction on every canvas
		/// group, so the main canvas neither shows nor catches input; showing sets alpha to 1 and
		/// turns both back on.
		/// </summary>
		public void HandleSetCanvasMainVisibility(bool isVisible)
		{
			for (int i = 0; i < uiModel.canvasGroup.Length; i++)
			{
				uiModel.canvasGroup[i].blocksRaycasts = isVisible ? true : false;
				uiModel.canvasGroup[i].interactable = isVisible ? true : false;
				uiModel.canvasGroup[i].alpha = isVisible ? 1 : 0;
			}
			bookkeepingUIData.IsInteractable = isVisible;
		}
		
		/// <summary>
        /// Handling back button triggers based on current state
		/// </summary>
		public void HandleBackButton()
		{
			// When bookkeeping has the back button disabled, the press is ignored in every state.
			if (!bookkeepingUIData.IsBackButtonEnabled)
			{
				return;
			}

			// The case is chosen by the active state's name, and any state not listed falls
			// through to default, which pops the top state.
			switch (uiModel.activeState.Name)
			{
				case EnumState.MainMenu:
                    // In the scene with this name, the back button on the main menu loads the
                    // named environment scene through the loading screen instead of offering to
                    // quit.
                    if (SceneManager.GetActiveScene().name.Equals("06-Periodic-Challenge-Menu"))
                    {
                        SceneLoaderWrapper.LoadLoadingScreenToScene("04-Environment", sceneLoader);
                    }
                    else
                    {
                        // Otherwise the Modal state is entered first and the modal content is then
                        // set with three callbacks: two of them only pop the modal state, while
                        // the other pops it and then quits the application.
                        _changeStateSignal.Fire(EnumButtonBehavior.GoToState, EnumState.Modal);
                        _setModalSignal.Fire(new ModalStruct("choice-mainmenu-quit", 
                        () => _changeStateSignal.Fire(EnumButtonBehavior.PopState, EnumState.None) ,
                        () =>
                        {
                            _changeStateSignal.Fire(EnumButtonBehavior.PopState, EnumState.None);
                            Application.Quit();
                        },
                        () => _changeStateSignal.Fire(EnumButtonBehavior.PopState, EnumState.None)) );
                    }
                    break;
				case EnumState.MainMenu_DayComplete:
                    _changeStateSignal.Fire(EnumButtonBehavior.GoToState, EnumState.MainMenu_NewDay);
					break;
				case EnumState.MainMenu_NewDay:
                    _changeStateSignal.Fire(EnumButtonBehavior.GoToState, EnumState.Empty);
					break;
				case EnumState.MainMenu_Dialog:
                    _dialogueController.SkipDialogue();
					break;
                // Loadout, booster, match-three and cutscene states hand the press to their own
                // view objects, which are resolved from the container at this point.
                case EnumState.Generic_Loadout:
                    _canvasGUILoadoutBooster.Close();
                    break;
                case EnumState.MoreHammer:
                    _canvasPanelNotEnoughBooster.Close();
                    break;
                case EnumState.Modal:
					// The modal's own back handler runs first, then the modal state is popped
					// unless that handler already left it.
					if (ModalViewController.OnBackButtonPressed != null)
					{
						ModalViewController.OnBackButtonPressed();
					}
					if (uiModel.activeState.Name == EnumState.Modal)
                    _changeStateSignal.Fire(EnumButtonBehavior.PopState, EnumState.None);
					break;
				case EnumState.MatchThree_InGame:
					_canvasMatchThreeGame.ToggleSettings();
					break;
				case EnumState.MatchThree_Quit:
					_canvasMatchThreeQuit.Close();
					break;
				case EnumState.MatchThree_OutOfMoves:
					_guiPanelPlayOn.OnBackButtonPressed();
					break;
				// Result and lose both return to the environment through the same call.
				case EnumState.MatchThree_Result:
				case EnumState.MatchThree_Lose:
					_matchThreePostWinManager.BackToEnvironmentAfterWin();
					break;
				case EnumState.Splash_MainMenu: 
					_changeStateSignal.Fire(EnumButtonBehavior.GoToState, EnumState.Splash_Quit);
					break;
				case EnumState.Splash_IntroCutscene:
					_viewIntroCutscene.FinishIntro(true);
					break;
				case EnumState.Splash_Update_Required:
					//do nothing
					break;
                case EnumState.Empty:
                case EnumState.Decorate:
                case EnumState.Transition_BlockerModal:
                    // Do nothing
                    break;
                default:
                    _changeStateSignal.Fire(EnumButtonBehavior.PopState, EnumState.None);
                    break;
			}
		}
	}
}
