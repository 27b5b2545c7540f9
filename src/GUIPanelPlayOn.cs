/*
 * Drives the match-three "play on" panel shown when the player runs out. When the play-on trigger
 * signal fires, it opens the panel, looks up reward data for the current lose count, and shows
 * goal progress, the extension amount, the cost and any bonus boosters. The player then pays coins
 * (PlayOn), watches a rewarded ad (PlayOnAds) or backs out. Backing out opens a confirm window or
 * surrenders. Both accept paths extend the game rule's progress, count the play-on, mark the
 * player as having played on, fire analytics signals, resume the timer animation and music, and
 * close the panel through SetCanvasActive(false). SetPlayOnData fills _playOnRewardData and
 * playOnCost, which the button handlers later read.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Zenject;
using UniRx;
using Spine.Unity;
using Fentaza.Dreamscapes;
using Fentaza.Dreamscapes.UI;
using static Fentaza.Dreamscapes.GlobalSignal;
using static Fentaza.Dreamscapes.MatchThreeSignal;
using Audio = Fentaza.Dreamscapes.Audio;

public class GUIPanelPlayOn : PrefabBasedMono
{
	#region Property
	[Inject]
	private DiContainer _container;
	[Inject]
	private UIModel _uiModel;
	[Inject]
	private GameConfigGetter gameConfigGetter;
	[Inject]
	private MatchThreeAssets matchThreeAssets;
	/// <summary>
	/// Resolved with TryResolve on every access, so it is null when no confirm window is bound;
	/// OnBackButtonPressed branches on that.
	/// </summary>
	private IConfirmPlayOnWindow ConfirmPlayOn { get { return _container.TryResolve<IConfirmPlayOnWindow>(); } }
	[Inject]
	private GameRule _gameRule;
	[Inject]
	private BoosterSystem _boosterSystem;
	[Inject]
	private GameplayUIStateManager _gameplayUIStateManager;
	[Inject]
	private UIEvent _uiEvent;
	[Inject]
	private MatchThreeSetting _matchThreeSetting;
	[Inject]
	private MatchThreeRunningSystem matchThreeRunningSystem;
	[Inject]
	private LoseSystem _loseSystem;
	[Inject]
	private IAPWindowOpenedSignal iapWindowOpenedSignal;
	[Inject]
	private PlayOnRewardedAdsOfferedSignal playOnRewardedAdsOfferedSignal;
	[Inject]
	private PlayOnTriggerSignal playOnTriggerSignal;
	[Inject]
	private PlayOnSelectedSignal playOnSelectedSignal;
	[Inject]
	private BuyPlayOnSignal buyPlayOnSignal;
	[Inject]
	private PlayerStateData playerStateData;
	[Inject]
	private PlayerStateDataMutator playerStateDataMutator;
	[Inject]
	private BookKeepingMatchThreeData bookKeepingMatchThreeData;
	[Inject]
	private AdsService adsService;

	private PlayOnRewardData _playOnRewardData;
	/// <summary>
	/// The coins PlayOn charges; 0 when the player has never played on.
	/// </summary>
	private int playOnCost;

	[Header("Goal Progress")]
	public Transform goalPanelListContainer;
	public GameObject goalPanelPrefab;
	public GameObject almostThereObject;

	[Header("Rule Extender")]
	public Text textRuleExtender;
	public Button buttonPlayOn;
	public Button buttonPlayOnAds;
	public Button buttonClose;
	public Text textCost;

	[Header("Bonus Booster")]
	public GameObject playOnBoosterPrefab;
	public Transform boosterContainer;

	[Header("Character Emotion")]
	public SkeletonGraphic skeletonGraphic;
	string sadAnimationName = "anim_sad_start";
	#endregion

	public override void Reset()
	{
	}

	/// <summary>
	/// Start registers exactly what OnDestroy removes, including the play-on trigger listener and
	/// the back-button event.
	/// </summary>
	void Start()
	{
		buttonClose.onClick.AddListener(OnBackButtonPressed);
		buttonPlayOn.onClick.AddListener(PlayOn);
		if (buttonPlayOnAds != null) buttonPlayOnAds.onClick.AddListener(PlayOnAds);
		playOnTriggerSignal.Listen(HandleBeginPlayOn);
		_gameplayUIStateManager.OnBackButtonEvent.AddListener(OnBackButtonPressed);
	}

	void OnDestroy()
	{
		buttonClose.onClick.RemoveListener(OnBackButtonPressed);
		buttonPlayOn.onClick.RemoveListener(PlayOn);
		if (buttonPlayOnAds != null) buttonPlayOnAds.onClick.RemoveListener(PlayOnAds);
		playOnTriggerSignal.Unlisten(HandleBeginPlayOn);
		_gameplayUIStateManager.OnBackButtonEvent.RemoveListener(OnBackButtonPressed);
	}

	void HandleBeginPlayOn()
	{
		SetCanvasActive(true);
		// The ads flag picks both the reward data lookup and which play button is shown.
		var useAds = bookKeepingMatchThreeData.isUsingPlayOnRewardedAds;
		SetPlayOnData(
			gameConfigGetter.GameConfig_PlayOn_GetPlayOnRewardData(bookKeepingMatchThreeData.loseCount, useAds),
			useAds
		);
	}

	void OnGameStateAfterChanged(GameState newGameState)
	{
		if (newGameState == GameState.ON_LOSE && !bookKeepingMatchThreeData.CanPlayOn)
		{
			SetCanvasActive(false);
		}
	}

	public void SetCanvasActive(bool active)
	{
		if (active)
		{
			Audio.AudioControlManager.Instance.bgmManager.TransitionToLoseContinue();
			// Claims the modal slot only when it is empty, so an existing modal is not replaced;
			// closing releases the slot only if it still holds the play-on dialog.
			if (_gameplayUIStateManager.currentModal.Equals(GameModal.NONE))
			{
				_gameplayUIStateManager.currentModal = GameModal.DIALOG_PLAYON;
			}
			_uiEvent.TriggerChangeActiveState(EnumButtonBehavior.GoToState, EnumState.MatchThree_OutOfMoves);
		}
		else
		{
			if (_gameplayUIStateManager.currentModal.Equals(GameModal.DIALOG_PLAYON))
			{
				_gameplayUIStateManager.currentModal = GameModal.NONE;
			}
			var currentActiveState = _uiModel.activeState;
			// Pops only while out-of-moves is the active state, so closing while another state is
			// on top leaves that state alone.
			if (currentActiveState.Name.Equals(EnumState.MatchThree_OutOfMoves))
			{
				_uiEvent.TriggerChangeActiveState(EnumButtonBehavior.PopState);
			}
		}
	}

	private void LoadGoalProgress()
	{
		// Goal panels are rebuilt from scratch on each call. The almost-there object shows when
		// few goals remain: with a threshold of 2 and one goal left, it is active.
		var goalCount = bookKeepingMatchThreeData.goalProgresses.Count;

		// Clear all goal panel
		Vellaro.Extensions.TransformExtensions.DestroyChildren(this.goalPanelListContainer);

		// Instantiating goal panel
		for (int i = 0; i < goalCount; i++)
		{
			var guiPanelGoalIntro = _container.InstantiatePrefab(goalPanelPrefab).GetComponent<GUIPanelGoalIntro>();
			guiPanelGoalIntro.transform.SetParent(goalPanelListContainer, false);

			var goalProgress = bookKeepingMatchThreeData.goalProgresses[i];
			guiPanelGoalIntro.SetGoalProgress(goalProgress, true);
		}

		// Is there any "Almost ThereObject" activation
		almostThereObject.SetActive(bookKeepingMatchThreeData.GetGoalLeftCount() <= _matchThreeSetting.minGoalLeftShowAlmostThere);
	}

	// Called from signal
	public void SetPlayOnData(PlayOnRewardData playOnData, bool useAds = false)
	{
		LoadGoalProgress();

		// Animate character
		skeletonGraphic.AnimationState.SetAnimation(0, sadAnimationName, false);

		// Kept for PlayOn, PlayOnAds and SetupBooster.
		this._playOnRewardData = playOnData;

		// Extend rule
		if (_gameRule is MoveLimitRule)
		{
			// Only move-limit and time-attack rules write an amount; with other rules the text
			// keeps its previous value.
			textRuleExtender.text = "+" + this._playOnRewardData.moveRuleExtend;
		}
		else if (_gameRule is TimeAttackRule)
		{
			textRuleExtender.text = "+" + this._playOnRewardData.timeRuleExtend;
		}
		
		// For first play on, don't need to spend coin
		if (playerStateData.playerEverPlayOn.Value == false)
		{
			// The first play-on is free and resets loseCount to 0, which the next reward lookup
			// uses.
			playOnCost = 0;
			bookKeepingMatchThreeData.loseCount = 0;
		}
		else
		{
			playOnCost = this._playOnRewardData.playOnCost;
		}

		// One play button is shown and interactable, coin or ads; the ads button is optional.
		buttonPlayOn.gameObject.SetActive(!useAds);
		buttonPlayOn.interactable = !useAds;
		if (buttonPlayOnAds != null) buttonPlayOnAds.gameObject.SetActive(useAds);
		if (buttonPlayOnAds != null) buttonPlayOnAds.interactable = useAds;
		if (useAds) playOnRewardedAdsOfferedSignal.Fire();

		// Cost
		if (playOnCost > 0)
		{
			// A cost of 900 shows "900", and a cost of 0 shows "FREE".
			textCost.text = playOnCost.ToString();
		}
		else
		{
			textCost.text = "FREE";
		}
		
		// Booster
		SetupBooster();
	}

	private void SetupBooster()
	{
		// Clear all child
		int childCount = boosterContainer.childCount;
		for (int i = childCount - 1; i > 0; i--)
		{
			GameObject.Destroy(boosterContainer.GetChild(i).gameObject);
		}

		// Ad play-ons give no boosters, so the method returns once the container is cleared.
		if (bookKeepingMatchThreeData.isUsingPlayOnRewardedAds)
		{
			return;
		}

		// Instantiates booster gameobject
		var boosterRewardCount = _playOnRewardData.explosives.Count;
		for (int i = 0; i < boosterRewardCount; i++)
		{
			// Created with a plain Instantiate, unlike the goal panels, which go through the
			// container.
			GUIPanelPlayOnBooster boosterPrefab = UnityEngine.Object.Instantiate(playOnBoosterPrefab).GetComponent<GUIPanelPlayOnBooster>();
			boosterPrefab.SetBooster(
				matchThreeAssets.GetExplosiveData(this._playOnRewardData.explosives[i].explosiveType),
				this._playOnRewardData.explosives[i].amount
			);
			boosterPrefab.transform.SetParent(boosterContainer, false);
		}
	}
	
	public void PlayOn()
	{
		// If coins are short, nothing is charged and the player is sent to the IAP shop while the
		// panel stays open.
		if (playerStateDataMutator.IsCoinEnough(playOnCost))
		{
			if (_gameRule is MoveLimitRule)
			{
				// For example, a moveRuleExtend of 5 adds 5 to currentProgress.
				_gameRule.currentProgress += this._playOnRewardData.moveRuleExtend;
			}
			else if (_gameRule is TimeAttackRule)
			{
				_gameRule.currentProgress += this._playOnRewardData.timeRuleExtend;
			}
			
			bookKeepingMatchThreeData.playOnCount++;

			playerStateDataMutator.UseCoin(playOnCost, AnalyticsConst.CoinUsageGoal.ADD_MOVE);

			// Give booster
			int explosiveCount = this._playOnRewardData.explosives.Count;
			if (explosiveCount > 0)
			{
				// Boosters spawn only when the reward lists at least one explosive.
				_boosterSystem.SpawnInitBooster(this._playOnRewardData.explosives);
			}
			
			// Set ever play on
			playerStateDataMutator.SetEverPlayOn(true);
			
			// Triggers play on signal
			buyPlayOnSignal.Fire();
			// Analytics reports FREE when the cost is 0, and PURCHASED otherwise.
			playOnSelectedSignal.Fire(playOnCost == 0 ? AnalyticsConst.PlayOnSelection.FREE : AnalyticsConst.PlayOnSelection.PURCHASED);
			matchThreeRunningSystem.AnimateTime();
			
			Audio.AudioControlManager.Instance.bgmManager.ReplayMatchThree();

			SetCanvasActive(false);
		}	
		else
		{
	        iapWindowOpenedSignal.Fire(AnalyticsConst.IAPSource.ADD_MOVE);
	        _uiEvent.TriggerChangeActiveState(EnumButtonBehavior.GoToState, EnumState.IAP_Shop);
		}
	}

	public void PlayOnAds()
	{
		// A blocker modal is shown before the ad request.
		_uiEvent.ShowModal(EnumState.Transition_BlockerModal);

		// The success handler mirrors PlayOn but charges no coins, spawns no boosters and records
		// the time of the ad play-on.
		adsService.ShowRewardedAds()
				.Subscribe(
					adsResult => {
				if (_gameRule is MoveLimitRule)
				{
					_gameRule.currentProgress += this._playOnRewardData.moveRuleExtend;
				}
				else if (_gameRule is TimeAttackRule)
				{
					_gameRule.currentProgress += this._playOnRewardData.timeRuleExtend;
				}
				
				bookKeepingMatchThreeData.playOnCount++;

				playerStateDataMutator.SetLastPlayOnAdsTime(DateTimeUtility.GetUnixTimestampNow());
				
				// Set ever play on
				playerStateDataMutator.SetEverPlayOn(true);
				
				// Triggers play on signal
				playOnSelectedSignal.Fire(AnalyticsConst.PlayOnSelection.ADS);
				matchThreeRunningSystem.AnimateTime();
				
				Audio.AudioControlManager.Instance.bgmManager.ReplayMatchThree();

				SetCanvasActive(false);
			}, err => {
				Debug.LogError("[RGT:Ads] Error PlayOn: " + err.Message);
				_uiEvent.TriggerChangeActiveState(
					EnumButtonBehavior.GoToState,
					EnumState.Modal,
					new ModalStruct("notif-ads-failed")
				);
				// On failure, a notification modal shows, loseCount is forced to 1 and the panel
				// reloads coin-based data with useAds false, so the player falls back to the paid
				// button.
				bookKeepingMatchThreeData.loseCount = 1;
				SetPlayOnData(gameConfigGetter.GameConfig_PlayOn_GetPlayOnRewardData(bookKeepingMatchThreeData.loseCount), false);
			}
		);
	}

	public void OnBackButtonPressed()
	{
		if (ConfirmPlayOn != null)
		{
			_uiEvent.ShowModal(EnumState.MatchThree_Confirm_PlayOn);
			ConfirmPlayOn.ShowConfirmPlayOnWindow();
		}
		else 
		{
			// With no confirm window bound, backing out surrenders at once and closes the panel.
			_loseSystem.SurrenderPlayOn();
			SetCanvasActive(false);
		}
	}
}
