/*
 * Runs the main-menu start-up sequence of the environment scene as a first-in, first-out queue of
 * UIQueueData entries. Once the UI hierarchy is built, Init runs the Check methods in a fixed
 * order, and each one that finds something to show enqueues an entry with a before-dequeue action
 * and a dequeue action. InitQueue then shows the first entry. Most dequeue actions subscribe a
 * handler to UI-state changes or to dialogue-close events. That handler calls DequeueUIData when
 * its window or tutorial ends, which runs the outgoing entry's before-dequeue action (usually an
 * unsubscribe) and shows the next entry. The order of the checks is therefore the order in which
 * windows, tutorials and environment states appear.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using UniRx;
using Zenject;
using Fentaza.Dreamscapes.UI;
using Fentaza.Dreamscapes.Tutorial;
using Fentaza.Dreamscapes.Environment;
using Fentaza.Dreamscapes.Cinematics.Manager;
using UnityEngine.SceneManagement;

namespace Fentaza.Dreamscapes.UI 
{
	public class MainMenuWindowGroupViewController : MonoBehaviour 
	{
		[Inject] private readonly UIModel _uiModel;
		[Inject] private readonly UIEvent _uiEvent;
		[Inject] private readonly global::Dreamscapes.Quest.QuestSystem _questSystem;
		[Inject] private readonly UIModelStateChangedSignal _uiModelStateChangedSignal;

		[InjectOptional] private EnvironmentStateHandler environmentStateHandler;
		[InjectOptional] private EnvironmentTutorialController environmentTutorialController;

		[Inject] private readonly PlayerDataManager playerDataManager;
		[Inject] private readonly PlayerStateData playerStateData;
		[Inject] private readonly PlayerStateDataMutator playerStateDataMutator;
		[Inject] private readonly PlayerQuestDataMutator playerQuestDataMutator;
		[Inject] private readonly PlayerSaveMetaData playerSaveMetaData;

		[Inject] private readonly BookKeepingLoadData bookKeepingLoadData;
		[Inject] private readonly BookKeepingPlayerData bookKeepingPlayerData;
		[Inject] private readonly BookKeepingQuestData bookKeepingQuestData;
		[Inject] private readonly BookKeepingAnalyticsData bookKeepingAnalyticsData;
		[Inject] private readonly BookKeepingMiscData bookKeepingMiscData;
		[Inject] private readonly BookKeepingUiData bookKeepingUiData;
		[Inject] private readonly BookKeepingUIWinLevelData bookKeepingUIWinLevelData;
		[Inject] private readonly BookKeepingDailyRewardData bookKeepingDailyRewardData;
		[Inject] private readonly BookKeepingDailyDealData bookKeepingDailyDealData;

		[Inject] private readonly PlayerLevelProgressSystem playerLevelProgressSystem;
		[Inject] private readonly PeriodicChallengeSystem periodicChallengeSystem;
		[Inject] private readonly GlobalWinStreakRewardSystem globalWinStreakRewardSystem;
		[Inject] private readonly GlobalWinLevelRewardSystem globalWinLevelRewardSystem;
		[Inject] private readonly SegmentedOfferSystem segmentedOfferSystem;
		[Inject] private readonly SegmentedOfferStore segmentedOfferStore;

		[InjectOptional] private EnvironmentSignal.ChangeDecorationSignal changeDecorationSignal;

		[Inject] private readonly GlobalSignal.IAPOfferSignal iapOfferSignal;
		[Inject] private readonly GlobalSignal.FirstDialogueStartSignal firstDialogueSignal;

		/// <summary>
		/// Created in Init. DequeueUIData reads it, so none of the handlers may run before Init.
		/// </summary>
		private Queue<UIQueueData> queueData;
		/// <summary>
		/// The entry now being shown. It is null before the first dequeue and again once the queue
		/// has run empty; most handlers test for that before comparing states.
		/// </summary>
		private UIQueueData currentUIQueueData;

		private void OnEnable()
		{
			// Init is wired up only when the active scene is the environment scene. In any other
			// scene this component queues nothing.
			if (SceneManager.GetActiveScene().name.Equals("04-Environment"))
			{
                UIHierarchyGenerator.onUIHierarchyFinished += Init;
            }
		}

		void Init()
		{
			// Unsubscribes straight away, so a later hierarchy-finished event does not rebuild the
			// queue or run the checks again.
			UIHierarchyGenerator.onUIHierarchyFinished -= Init;

			// A fresh queue on each run. The checks below fill it in the order listed: the initial
			// conversation, when queued, is first, and the widget refresh, which is always queued,
			// is last. Nothing is shown until InitQueue dequeues the first entry.
			queueData = new Queue<UIQueueData>();

			// Initial Level
			CheckInitialLevelConversation();
			// Handle new Environment Tutorial
			CheckEnvironmentTutorial();
			// Quest Window
			CheckQuestWindow();
			// Local Announcement
			CheckLocalAnnouncementData();
			// Announcement
			CheckAnnouncementData();
			// Daily Reward Window
			CheckDailyReward();
			// Special IAP Offer
			CheckIapOfferData();
			// Rate Us Window
			CheckRateUsWindow();
			// Empty Lives Window
			CheckEmptyLives();
			// PeriodicChallenge Result
			CheckWinPeriodicChallenge();
			// Expired PeriodicChallenge
			CheckExpiredPeriodicChallenge();
			// WinStreak Buff
			CheckWinStreakBuff();
			// Win Level Gown Result
			CheckWinLevelGownResult();
			// Daily Deal
			CheckDailyDeal();
			// Refresh Widget
			RefreshWidgetData();

			// start run the queue
			InitQueue();
		}

		#region UI UNQUEUE
		/// <summary>
		/// Advances the queue only when a pop leaves the state that the current entry opened. For
		/// example, with a Lives entry current, popping from Lives makes prevState Lives and the
		/// next entry shows. Pops from a window opened on top of it, and all GoToState changes, are
		/// ignored.
		/// </summary>
		void HandleUIStateChanged(EnumButtonBehavior buttonBehavior, EnumState newState)
		{
			if (currentUIQueueData != null)
			{
				bool cond1 = buttonBehavior == EnumButtonBehavior.PopState;
				bool cond2 = currentUIQueueData.enumState == _uiModel.prevState.Name;

				if (cond1 && cond2)
				{
					DequeueUIData();
				}
			}
		}

		void ListenToUIStateChanged()
		{
			// Subscribed by an entry's dequeue action and removed by the same entry's
			// before-dequeue action, so it is active only while that entry is current.
			_uiModelStateChangedSignal.Listen(HandleUIStateChanged);
		}

		void UnlistenToUIStateChanged()
		{
			_uiModelStateChangedSignal.Unlisten(HandleUIStateChanged);
		}
		#endregion

		#region DIALOGUE UNQUEUE
		/// <summary>
		/// Any dialogue close advances the queue, since the id and the skipped flag are not
		/// checked. For this reason the listener is attached only for the span of a quest-tutorial
		/// entry.
		/// </summary>
		void HandleDialogueClosed(string dialogueId, bool skipped)
		{
			Debug.Log("-------[MAIN MENU] CLOSE DIALOGUE SIGNAL-----");
			DequeueUIData();
		}

		void ListenToDialogueClosed()
		{
			// listen to dialogue triggered from main menu
			SlateCutsceneEvent.OnCloseDialogueEvent += HandleDialogueClosed;
		}

		void UnlistenToDialogueClosed()
		{
			// stop listening to dialogue triggered from main menu
			SlateCutsceneEvent.OnCloseDialogueEvent -= HandleDialogueClosed;
		}
		#endregion

		#region ENVIRONMENT UNQUEUE
		// edit mode finished
		void HandleEditModeDone(EnumButtonBehavior buttonBehavior, EnumState newState)
		{
			// Advances the queue when a pop leaves DecorateEdit, which ends the edit-decoration
			// tutorial entry. Unlike HandleUIStateChanged, it does not look at currentUIQueueData.
			bool cond1 = buttonBehavior == EnumButtonBehavior.PopState;
			bool cond2 = _uiModel.prevState.Name == EnumState.DecorateEdit;

			if (cond1 && cond2)
			{
				DequeueUIData();
			}
		}

		void ListenToTutorialClear()
		{
			// listen to edit mode tutorial end
			_uiModelStateChangedSignal.Listen(HandleEditModeDone);
		}

		void UnlistenToTutorialClear()
		{
			// stop listening to edit mode tutorial end
			_uiModelStateChangedSignal.Unlisten(HandleEditModeDone);
		}
		#endregion

		#region UISTATE
		/// <summary>
		/// Stores both actions on the entry itself. DequeueUIData runs OnDequeue when the entry is
		/// shown and OnBeforeDequeue when the next entry replaces it, so a listener added by one
		/// action can be removed by the other.
		/// </summary>
		void EnqueueData(
			UIQueueData uiQueueData, Action OnBeforeDequeue = null, Action OnDequeue = null)
		{
			uiQueueData.SetDequeueAction(OnBeforeDequeue, OnDequeue);

			queueData.Enqueue(uiQueueData);
        }

		IObservable<Unit> InitQueue()
		{
			// Shows only the first entry. Every later entry appears only when a handler calls
			// DequeueUIData.
			DequeueUIData();

			return Observable.ReturnUnit();
		}

		void DequeueUIData()
		{
			// On an empty queue nothing new is shown, currentUIQueueData becomes null, and the
			// last entry's before-dequeue action is not run.
			if (queueData.Count > 0)
			{
				if (currentUIQueueData != null)
				{
					// Runs the outgoing entry's cleanup before the incoming entry's dequeue action
					// adds its own listener.
					currentUIQueueData.ExecuteBeforeDequeueAction();
				}

				currentUIQueueData = queueData.Dequeue();
				Debug.LogFormat("<color=\"yellow\">UI DEQUEUED : {0}-{1}</color>", 
								currentUIQueueData.enumButtonBehaviour, 
								currentUIQueueData.enumState);
				// The dequeue action runs before the state change is triggered. A handler that
				// reacts to the GoToState into its own window is therefore already subscribed when
				// that change happens.
				currentUIQueueData.ExecuteDequeueAction();

				// An entry whose type matches neither case only runs its dequeue action; this is
				// how the tutorial and widget entries take effect.
				switch(currentUIQueueData.uiQueueType)
				{
					case UIQueueType.UI:
						_uiEvent.TriggerChangeActiveState(
								currentUIQueueData.enumButtonBehaviour, 
								currentUIQueueData.enumState);
					break;
					case UIQueueType.ENVIRONMENT:
						environmentStateHandler.ChangeState(
							currentUIQueueData.environmentState);
					break;
				}
			}
			else
			{
				currentUIQueueData = null;
			}
		}
		#endregion

		#region CHECKER
		void CheckInitialLevelConversation() 
		{
			// At level 1 or below, an entry for the FirstInit environment state is queued and
			// fires the first-dialogue signal when shown. At any higher level the handler switches
			// to Default immediately, outside the queue.
			if (playerLevelProgressSystem.GetLevelValue() <= 1)
			{
				UIQueueData uiInitialQueueData = 
				new UIQueueData(EnvironmentStates.FirstInit);

				EnqueueData(
					uiInitialQueueData, 
					null, 
					() => {
						firstDialogueSignal.Fire();
					});
			}
			else 
			{
				environmentStateHandler.ChangeState(EnvironmentStates.Default);
			}
		}

		void CheckEnvironmentTutorial() 
		{
			environmentTutorialController.Activate();

			// The controller is activated first and then queried about the current level. Only an
			// undone tutorial for that level leads to anything being queued.
			if (environmentTutorialController.HasUndoneTutorial(playerLevelProgressSystem.GetLevelValue()))
			{
				EnvironmentTutorialSequenceData sequenceData  = environmentTutorialController.GetTutorialSequence(playerLevelProgressSystem.GetLevelValue());
				
				// The sequence name is mapped through a dictionary indexer, which throws
				// KeyNotFoundException for a name it does not contain.
				string tutorialName = AnalyticsConst.TranslateString.
										EnvironmentTutorialDictionary[sequenceData.name];
				if (Debug.isDebugBuild)
					Debug.Log("Starting Tutorial " + tutorialName);

				// Only three names queue an entry: the two quest tutorials wait for a dialogue to
				// close, and EDIT_DECORATION waits for a pop out of DecorateEdit. Any other undone
				// tutorial is not queued here.
				bool isDialogue 		= tutorialName.Equals("FIRST_QUEST") || tutorialName.Equals("SECOND_QUEST");
				bool isEditTutorial = tutorialName.Equals("EDIT_DECORATION");

				if (isDialogue) 
				{
					EnqueueData(
						new UIQueueData(),
						UnlistenToDialogueClosed,
						() => {
							// Subscribing before TriggerAutoStartTutorial lets the close of the
							// dialogue that the tutorial opens reach HandleDialogueClosed.
							ListenToDialogueClosed();
							environmentTutorialController.TriggerAutoStartTutorial();
						});
				}
				else if (isEditTutorial) 
				{
					EnqueueData(
						new UIQueueData(),
						UnlistenToTutorialClear,
						() => {
							ListenToTutorialClear();
							environmentTutorialController.TriggerAutoStartTutorial();
						});
				}
			}
		}

		void CheckQuestWindow()
		{
			if (bookKeepingQuestData.ShouldShowQuestWindow())
			{
				int currentLevel 	= playerLevelProgressSystem.GetLevelValue();
                GameState lastGameState = bookKeepingLoadData.lastGameState;

                // The quest window is considered only after a win. When IsDustEnough is false,
                // nothing is queued and the shown-day is left unchanged.
                if (lastGameState != GameState.ON_WIN)
                {
                    return;
                }

                if (_questSystem.IsDustEnough())
				{
					// The day is recorded at queue time, before the window actually appears.
					playerQuestDataMutator.SetLastDayQuestShownToCurrentDay();

					EnqueueData(
						new UIQueueData(EnumButtonBehavior.GoToState, EnumState.Encyclopedia_Quest),
						UnlistenToUIStateChanged,
						ListenToUIStateChanged);
				}
			}
		}

		void CheckPlayerDataConflict()
		{
			if (bookKeepingLoadData.cloudPlayerDataConflict)
			{
				// Same pattern as the other single windows: shown as a GoToState and closed by a
				// pop, which HandleUIStateChanged detects.
				EnqueueData(
					new UIQueueData(EnumButtonBehavior.GoToState, EnumState.Cloud_Save_Synchronization),
					UnlistenToUIStateChanged,
					ListenToUIStateChanged);
			}
		}

		void CheckLocalAnnouncementData()
		{
			if (bookKeepingLoadData.IsLocalAnnouncementDataExists)
			{
				EnqueueData(
					new UIQueueData(EnumButtonBehavior.GoToState, EnumState.MainMenu_Announcement),
					() => {
						_uiModelStateChangedSignal.Unlisten(LocalAnnouncement_HandleChangeActiveWindow);
					},
					() => {
						// Applies the first local announcement when the entry is shown. The
						// handler then steps through the remaining announcements one window at a
						// time.
						bookKeepingLoadData.ApplyLocalAnnouncement();

						_uiModelStateChangedSignal.Listen(LocalAnnouncement_HandleChangeActiveWindow);
					});
			}
		}

		/// <summary>
		/// Runs on every UI state change while subscribed. A GoToState into this entry's window
		/// applies the next local announcement. A pop out of it dequeues the announcement just seen
		/// and, while more remain, reopens the window. With three stored announcements the window
		/// therefore opens three times before the queue moves on.
		/// </summary>
		void LocalAnnouncement_HandleChangeActiveWindow(EnumButtonBehavior buttonBehavior, EnumState newState)
		{
			if (currentUIQueueData != null)
			{
				bool condPopState = buttonBehavior == EnumButtonBehavior.PopState;
				bool condPopNow = currentUIQueueData.enumState == _uiModel.prevState.Name;
				bool condGoToState = buttonBehavior == EnumButtonBehavior.GoToState;
				bool condToNow = currentUIQueueData.enumState == _uiModel.activeState.Name;
				
				if (condGoToState && condToNow)
				{
					bookKeepingLoadData.ApplyLocalAnnouncement();
				}
				else if (condPopState && condPopNow)
				{
					bookKeepingLoadData.DequeueLocalAnnouncement();
					if (!bookKeepingLoadData.IsLocalAnnouncementDataExists)
					{
						bookKeepingLoadData.DequeueLocalAnnouncement();
                        DequeueUIData();
                    }
					else 
					{
						_uiEvent.TriggerChangeActiveState(
							EnumButtonBehavior.GoToState, 
							EnumState.MainMenu_Announcement);
					}
				}
			}
		}

		void CheckAnnouncementData() 
		{
			//Check Announcement
			if (bookKeepingPlayerData.ShouldShowAnnouncement && bookKeepingLoadData.IsAnnouncementDataExists) 
			{
				// Queued only when the player's bookkeeping allows announcements and announcement
				// data exists.
				EnqueueData(new UIQueueData(EnumButtonBehavior.GoToState, EnumState.MainMenu_Announcement),
							 () => { _uiModelStateChangedSignal.Unlisten(Announcement_HandleUIStateChanged);},
							 () => {

								bookKeepingLoadData.ApplyAnnouncement();

								_uiModelStateChangedSignal.Listen(Announcement_HandleUIStateChanged);
							});
			}
		}

		/// <summary>
		/// Same stepping as LocalAnnouncement_HandleChangeActiveWindow, applied to the other
		/// announcement list: each pop dequeues one announcement and reopens the window until none
		/// are left.
		/// </summary>
		void Announcement_HandleUIStateChanged(EnumButtonBehavior buttonBehavior, EnumState newState)
		{
			if (currentUIQueueData != null)
			{
				bool condPopState = buttonBehavior == EnumButtonBehavior.PopState;
				bool condPopNow = currentUIQueueData.enumState == _uiModel.prevState.Name;
				bool condGoToState = buttonBehavior == EnumButtonBehavior.GoToState;
				bool condToNow = currentUIQueueData.enumState == _uiModel.activeState.Name;
				
				if (condGoToState && condToNow)
				{
					bookKeepingLoadData.ApplyAnnouncement();
				}
				else if (condPopState && condPopNow)
				{
					bookKeepingLoadData.DequeueAnnouncement();
					if (!bookKeepingLoadData.IsAnnouncementDataExists)
					{
						bookKeepingLoadData.ApplyAnnouncement();
						DequeueUIData();
					}
					else 
					{
						_uiEvent.TriggerChangeActiveState(
							EnumButtonBehavior.GoToState, 
							EnumState.MainMenu_Announcement);
					}
				}
			}
		}

		void CheckIapOfferData() 
		{
			// The widget list is cleared before this check, so widgets are rebuilt on every run.
			// With no active offer, the cleared list is the only effect.
			var activeOffer = segmentedOfferSystem.GetActiveOffer();

			if (activeOffer != null)
			{
				Debug.Log("--- " + activeOffer.ID);
			}

			// clear iap offer widget regardless...
			bookKeepingLoadData.widgetIapOfferList.Clear();

			//Check IAP Offer
			if (activeOffer == null)
				return;

			// will show only once per session
			if (segmentedOfferStore.shownOfferBundleInThisSession != null && 
				activeOffer.ID == segmentedOfferStore.shownOfferBundleInThisSession.ID)
			{
				// An offer with the same ID was already shown this session, so only its widget is
				// restored and no window is queued.
				bookKeepingLoadData.AddIapOfferWidget(activeOffer);
				return;
			}
			
			EnqueueData(
				new UIQueueData(EnumButtonBehavior.GoToState, EnumState.IAP_SpecialOffer),
				() => {
					_uiModelStateChangedSignal.Unlisten(SpecialOffer_HandleUIStateChanged);
				},
				() => {
					//Set Offer at this point only.
					segmentedOfferStore.shownOfferBundleInThisSession = activeOffer;
					segmentedOfferStore.lastTimeShowOffer = System.DateTime.UtcNow;

					// The current offer is stored here because SpecialOffer_HandleUIStateChanged
					// reads currentIAPOffer when the window opens.
					bookKeepingLoadData.SetCurrentIapOffer(activeOffer);
					bookKeepingLoadData.AddIapOfferWidget(activeOffer);

					_uiModelStateChangedSignal.Listen(SpecialOffer_HandleUIStateChanged);
				});
		}

		/// <summary>
		/// Fires an offer-view analytics signal when the offer window opens, and advances the queue
		/// when it is popped.
		/// </summary>
		void SpecialOffer_HandleUIStateChanged(EnumButtonBehavior buttonBehavior, EnumState newState)
		{
			if (currentUIQueueData != null)
            {
                bool condPopState = buttonBehavior == EnumButtonBehavior.PopState;
                bool condPopNow = currentUIQueueData.enumState == _uiModel.prevState.Name;
                bool condGoToState = buttonBehavior == EnumButtonBehavior.GoToState;
                bool condToNow = currentUIQueueData.enumState == _uiModel.activeState.Name;

                if (condGoToState && condToNow)
                {
                    // Reads the active offer again at view time; one that ended since it was
                    // queued leaves the offer the window shows.
                    var shownOffer = segmentedOfferSystem.GetActiveOffer();

					// The first ID is the live offer's when one exists and the stored offer's
					// otherwise. The second ID is always the stored offer that was set when this
					// entry was shown.
					string shownOfferId = shownOffer != null ? shownOffer.ID : bookKeepingLoadData.currentIAPOffer.Value.ID;

                    iapOfferSignal.Fire(new IAPOfferData(AnalyticsConst.IAPOfferType.OFFER_VIEW,
                        shownOfferId, bookKeepingLoadData.currentIAPOffer.Value.ID));
                }
                else if (condPopState && condPopNow)
                {
                	DequeueUIData();
                }
            }
		}

		void CheckRateUsWindow() 
		{
			// Considered only when the player has never rated and the last game was a win;
			// ShouldShowRateUs makes the final decision.
			if (!playerSaveMetaData.everRateus.Value)
			{
                GameState lastGameState = bookKeepingLoadData.lastGameState;
                if (lastGameState != GameState.ON_WIN)
                {
                    return;
                }
                if (bookKeepingMiscData.ShouldShowRateUs())
				{
					EnqueueData(
						new UIQueueData(EnumButtonBehavior.GoToState, EnumState.MainMenu_RateUs),
						UnlistenToUIStateChanged,
						ListenToUIStateChanged);
				}
			}
		}

		void CheckEmptyLives() 
		{	
			// The Lives window is queued after a lose or a player choice, and only when lives are
			// empty. Any other game state leaves the switch with nothing queued.
			switch(bookKeepingLoadData.lastGameState)
			{
				case GameState.ON_PLAYER_CHOOSE:
				case GameState.ON_LOSE:
				if (bookKeepingPlayerData.IsPlayerLifeEmpty)
				{
					EnqueueData(
						new UIQueueData(EnumButtonBehavior.GoToState, EnumState.Lives),
						UnlistenToUIStateChanged,
						ListenToUIStateChanged);
				}
				break;
			}
		}

		void CheckWinPeriodicChallenge() 
		{
			if (periodicChallengeSystem.HasWinPeriodicChallenge)
			{
				// The won challenge becomes the current one that the menu displays, and the
				// last-win slot is cleared, handing the data over to the menu.
				periodicChallengeSystem.currentPeriodicChallengeData.Value = periodicChallengeSystem.lastWinPeriodicChallengeData.Value;
				periodicChallengeSystem.lastWinPeriodicChallengeData.Value = null;

				EnqueueData(
					new UIQueueData(EnumButtonBehavior.GoToState, EnumState.PeriodicChallengeMenu),
					UnlistenToUIStateChanged,
					ListenToUIStateChanged);
			}
		}

		void RefreshWidgetData()
		{
			// Always the final entry. Its dequeue action refreshes the widgets and adds no
			// listener, so the sequence ends here with this entry still current.
			EnqueueData(
				new UIQueueData(),
				() => {

				},
				() => {
					bookKeepingLoadData.RefreshWidget();
				});
		}

		void CheckExpiredPeriodicChallenge() 
		{
			// The widget check runs first. An expired challenge is then handed to the menu in the
			// same way as a won one.
			periodicChallengeSystem.CheckPeriodicChallengeWidget();

			if (periodicChallengeSystem.expiryPeriodicChallengeData.Value != null)
			{
				periodicChallengeSystem.currentPeriodicChallengeData.Value = periodicChallengeSystem.expiryPeriodicChallengeData.Value;
				periodicChallengeSystem.expiryPeriodicChallengeData.Value = null;

				EnqueueData(
					new UIQueueData(EnumButtonBehavior.GoToState, EnumState.PeriodicChallengeMenu),
					UnlistenToUIStateChanged,
					ListenToUIStateChanged);
			}
		}

		void CheckWinStreakBuff() 
		{
			// Only after a win whose current streak has a reward. The reward's action data is
			// stored for the info window before the entry is queued.
			if (bookKeepingLoadData.lastGameState == GameState.ON_WIN 
				&& globalWinStreakRewardSystem.IsWinStreakRewardForCurrentWinStreak())
			{
				bookKeepingUiData.currentWinStreakActionData.Value = globalWinStreakRewardSystem.GetCurrentWinStreakRewardActionData();

				EnqueueData(
					new UIQueueData(EnumButtonBehavior.GoToState, EnumState.WinStreak_Info),
					UnlistenToUIStateChanged,
					ListenToUIStateChanged);
			}
		}

		void CheckWinLevelGownResult()
		{
			// Nothing is queued unless the gown result should be shown and a win-level reward
			// exists. Three outcomes share the WinLevel_Info window, told apart by
			// currentGownResult: START for a new, unfinished event within its dates, END once the
			// count completes, and EXPIRED when the dates run out first.
			if (!bookKeepingPlayerData.ShouldShowWinLevelGown)
				return;

			if (!bookKeepingLoadData.IsWinLevelRewardExists)
				return;

			if (bookKeepingUIWinLevelData.isNewGownEvent)
			{
				// The new-event flag is consumed here whether or not START is queued, so START is
				// considered only once per new event.
				bookKeepingUIWinLevelData.isNewGownEvent = false;

				bool condHaveEvent = !globalWinLevelRewardSystem.IsWinLevelCountCompleted() && 
									bookKeepingLoadData.gownEventData.IsDateValid();

				if (condHaveEvent)
				{	// new event!
					bookKeepingUIWinLevelData.currentGownResult.Value = EnumGownResult.START;

					EnqueueData(
						new UIQueueData(EnumButtonBehavior.GoToState, 
									EnumState.WinLevel_Info),
						UnlistenToUIStateChanged,
						ListenToUIStateChanged);
				}

				return;
			}

			if (globalWinLevelRewardSystem.IsWinLevelCountCompleted())
			{	// game end with win!
				// When the cleared ID already equals the last event ID, this event's result was
				// already shown. Otherwise the event is marked cleared and END is queued, so the
				// next run returns without queuing.
				if (!playerStateData.playerGownWinLevelLastClearedEventId.Value.Equals(playerStateData.playerGownWinLevelLastEventId.Value))
				{	
					playerStateDataMutator.SetPlayerGownWinLevelLastClearedEventId(playerStateData.playerGownWinLevelLastEventId.Value);
                    bookKeepingUIWinLevelData.currentGownResult.Value = EnumGownResult.END;

					EnqueueData(
						new UIQueueData(EnumButtonBehavior.GoToState, 
									EnumState.WinLevel_Info),
						UnlistenToUIStateChanged,
						ListenToUIStateChanged);
				}

				return;
			}
			else 
			{
				// Expiry is reported only when the dates are no longer valid and the event is not
				// yet marked cleared. Marking it cleared makes EXPIRED show once per event.
				if (!bookKeepingLoadData.gownEventData.IsDateValid() && 
					!playerStateData.playerGownWinLevelLastClearedEventId.Value.Equals(playerStateData.playerGownWinLevelLastEventId.Value))
				{
					playerStateDataMutator.SetPlayerGownWinLevelLastClearedEventId(playerStateData.playerGownWinLevelLastEventId.Value);
					bookKeepingUIWinLevelData.currentGownResult.Value = EnumGownResult.EXPIRED;

					EnqueueData(
						new UIQueueData(EnumButtonBehavior.GoToState, 
									EnumState.WinLevel_Info),
						UnlistenToUIStateChanged,
						ListenToUIStateChanged);
				}

				return;
			}
		}

		#region DAILY REWARD
		void DailyReward_HandleUIStateChanged(EnumButtonBehavior buttonBehavior, EnumState newState)
		{
			if (currentUIQueueData != null)
			{
				bool condPopState = buttonBehavior == EnumButtonBehavior.PopState;
				// Only the state popped from is checked, not which entry is current.
				bool condPopNow = _uiModel.prevState.Name == EnumState.DailyReward;

				if (condPopState && condPopNow)
				{
					// The window has been shown: the result is seen and is not queued again.
					bookKeepingDailyRewardData.unseenDailyRewardResultData = null;
					DequeueUIData();
				}
			}
		}

		void DailyReward_ListenToUIStateChanged()
		{
			_uiModelStateChangedSignal.Listen(DailyReward_HandleUIStateChanged);
		}

		void DailyReward_UnlistenToUIStateChanged()
		{
			_uiModelStateChangedSignal.Unlisten(DailyReward_HandleUIStateChanged);
		}
		#endregion

		void CheckDailyReward()
		{
			// Queued while the level qualifies and an unseen result exists. The handler clears
			// that result when the window closes.
			if (bookKeepingDailyRewardData.IsLevelValidForDailyReward && 
				bookKeepingDailyRewardData.unseenDailyRewardResultData != null)
			{
				EnqueueData(
					new UIQueueData(EnumButtonBehavior.GoToState, EnumState.DailyReward),
					DailyReward_UnlistenToUIStateChanged,
					DailyReward_ListenToUIStateChanged);
			}
		}

		void CheckDailyDeal()
		{
			// Skipped after ON_START, once the deal window has been flagged as shown, or when
			// every deal is bought. isUIShown is set at queue time, so the window is queued at
			// most once while that flag stays set.
			if (bookKeepingLoadData.lastGameState == GameState.ON_START)
            {
                return;
            }
            if (bookKeepingDailyDealData.isUIShown)
			{
				return;
			}

			if (bookKeepingDailyDealData.IsAllDealPurchased)
			{
				return;
			}

			if (bookKeepingDailyDealData.IsLevelValidForDailyDeal && 
					bookKeepingDailyDealData.IsDailyDealValid)
			{
				bookKeepingDailyDealData.isUIShown = true;

				EnqueueData(
					new UIQueueData(EnumButtonBehavior.GoToState, EnumState.DailyDeal),
					UnlistenToUIStateChanged,
					ListenToUIStateChanged);
			}
		}
		#endregion
	}
}
