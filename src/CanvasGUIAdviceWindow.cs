/*
 * Shows a booster advice popup during match three that offers either to use a booster the player
 * already owns or to buy a batch with coins. SetBooster must be called first: it fills the texts,
 * picks USE or BUY mode from the owned amount and reads the coin cost from config. The buy button
 * then closes at once in USE mode, or in BUY mode spends coins, adds boosters and opens the reward
 * screen, falling back to the IAP shop when coins are short. Close reports the choice through a
 * signal, runs and clears the close listeners, pops this UI state and moves to the loadout screen.
 */
using UnityEngine.UI;
using UnityEngine;
using Zenject;
using static Fentaza.Dreamscapes.GlobalSignal;
using Fentaza.Dreamscapes.UI;
using UnityEngine.Events;
using Fentaza.Dreamscapes;
using static Fentaza.Dreamscapes.MatchThreeSignal;

public class CanvasGUIAdviceWindow : PrefabBasedMono 
{
	#region REF
	[Inject]
    private LevelData _leveldata;

    [Inject]
    private GameConfigGetter gameConfigGetter;

    [InjectOptional]
    private GameplayUIStateManager _gameplayUIStateManager;

	[Inject]
	private QuitSystem _quitSystem;

	[Inject]
	private UIEvent _uiEvent;

    [Inject]
    private RewardSpriteData rewardSpriteData;

    [Inject]
    private InGameBoosterBoughtSignal inGameBoosterBoughtSignal;

    [Inject]
    private BoosterBoughtSignal boosterBoughtSignal;

    [Inject]
    private IAPWindowOpenedSignal iapWindowOpenedSignal;

    [Inject]
    private AdviceBoosterResponseSignal adviceResponseSignal;

    [Inject]
    private PlayerLevelProgressSystem playerLevelProgressSystem;

    [Inject]
    private PlayerStateDataMutator playerStateDataMutator;

    [Inject]
    private PlayerBoosterData playerBoosterData;

    [Inject]
    private PlayerBoosterDataMutator playerBoosterDataMutator;

    [Inject]
    private BookKeepingRewardData bookKeepingRewardData;

    [Inject]
    private BookKeepingMatchThreeLoadData bookKeepingMatchThreeLoadData;

    [Inject]
    private LocalizationSystem localizationSystem;
    #endregion

    #region PROPERTIES
    /// <summary>
    /// Booster from the last SetBooster call; ClickBuyButton and Close read it and its type, so
    /// SetBooster must run before either of them.
    /// </summary>
    private BoosterData _boosterData;
    private BoosterType _boosterType;
    /// <summary>
    /// Coin price of one batch, chosen by booster type in SetBooster; a type not handled there
    /// leaves the previous value in place.
    /// </summary>
    private int cost;
    private bool fromLoadout = false;
    /// <summary>
    /// USE when the player owns at least one of the booster, BUY otherwise; decides both which
    /// section is visible and what the buy button does.
    /// </summary>
    private AdviceType adviceType;

    public Image boosterImage;
    public Text informationText;
    public Button buttonBuy;
    public Text textCost;
    public Text textBoosterAmount;
    public Button buttonClose;
    public GameObject buySection;
    public GameObject useSection;

    /// <summary>
    /// Gets one listener per SetBooster call that passes one; Close invokes them and then removes
    /// them all, so each listener runs for a single showing.
    /// </summary>
    public UnityEvent eventOnClose;
    #endregion

    public override void Reset()
	{
	}

	/// <summary>
	/// Listeners are attached while enabled and detached on disable, so enabling the window again
	/// does not stack duplicate click handlers.
	/// </summary>
	private void OnEnable() {
		this.buttonBuy.onClick.AddListener (this.ClickBuyButton);
		this.buttonClose.onClick.AddListener (this.OnBackButtonPressed);
	}

	private void OnDisable() {
		this.buttonBuy.onClick.RemoveListener (this.ClickBuyButton);
		this.buttonClose.onClick.RemoveListener (this.OnBackButtonPressed);

	}

	/// <summary>
	/// Pushes the advice state onto the UI state machine when true and pops the top state when
	/// false; the GameObject itself is not toggled here.
	/// </summary>
	public void SetCanvasActive(bool active)
	{
		if (active) {
			this._uiEvent.TriggerChangeActiveState (EnumButtonBehavior.GoToState, EnumState.MatchThree_Advice, new ModalStruct());
		} else {
			this._uiEvent.TriggerChangeActiveState (EnumButtonBehavior.PopState, EnumState.None, new ModalStruct());
		}
	}

	public void SetBooster(BoosterData boosterData, UnityAction onCloseEvent = null)
	{
		this._boosterData = boosterData;
		this._boosterType = boosterData.boosterType; //set here
        // Example: owning 2 shovels gives USE and shows 2; owning 0 gives BUY and shows the
        // configured purchase batch size instead.
        int boosterAmount = this.playerBoosterDataMutator.GetBoosterAmount(this._boosterData.boosterType);
        if(boosterAmount > 0)
        {
            this.adviceType = AdviceType.USE;
        }
        else
        {
            this.adviceType = AdviceType.BUY;
        }
        
        if (this.adviceType == AdviceType.USE)
        {
            if (this.textBoosterAmount != null)
            {
                this.textBoosterAmount.text = boosterAmount.ToString();
            }
        }
        else if (this.textBoosterAmount != null)
        {
            this.textBoosterAmount.text = this.gameConfigGetter.GameConfig_Booster_GetBoosterAmountPurchase().Value.ToString();
        }
        // Must come after adviceType is set above, because it reads that value to pick the
        // section.
        this.RefreshBuyOrUseSection();
        this.boosterImage.sprite = this._boosterData.boosterIcon;
		this.informationText.text = LocalizationWrapper.GetTranslation("Boosters/advice/" + _boosterData.name, true);
        // Each booster type maps to its own config cost getter, and the cast truncates the config
        // value to an int.
        if (this._boosterData.boosterType == BoosterType.SHOVEL)
        {
            this.cost = ((int)this.gameConfigGetter.GameConfig_Booster_GetShovelCoinCost().Value);
        }
        else if (this._boosterData.boosterType == BoosterType.SHOVEL_STRIPE)
        {
            this.cost = ((int)this.gameConfigGetter.GameConfig_Booster_GetShovelStripeCoinCost().Value);
        }
        else if (this._boosterData.boosterType == BoosterType.SHOVEL_AREA)
        {
            this.cost = ((int)this.gameConfigGetter.GameConfig_Booster_GetShovelAreaCoinCost().Value);
        }
        else if (this._boosterData.boosterType == BoosterType.STRIPE_AREA)
        {
            this.cost = ((int)this.gameConfigGetter.GameConfig_Booster_GetBooster1CoinCost().Value);
        }
        else if (this._boosterData.boosterType == BoosterType.EXTRA_MOVES)
        {
            this.cost = ((int)this.gameConfigGetter.GameConfig_Booster_GetBooster2CoinCost().Value);
        }
        else if (this._boosterData.boosterType == BoosterType.DOUBLE_FLYING)
        {
            this.cost = ((int)this.gameConfigGetter.GameConfig_Booster_GetBooster3CoinCost().Value);
        }
        this.textCost.text = this.cost.ToString();
        this.buttonBuy.interactable = true;
		// Listeners are added rather than replaced, so repeated SetBooster calls before a Close
		// collect listeners until Close clears them.
		if (onCloseEvent != null) {
			this.eventOnClose.AddListener (onCloseEvent);
		}
		if (this._gameplayUIStateManager != null) {
			// Sends the back button to Close(false) while the window is open; Close removes all
			// listeners of this event again.
			this._gameplayUIStateManager.OnBackButtonEvent.AddListener(OnBackButtonPressed);
		}
	}

    public void RefreshBuyOrUseSection()
    {
        if (this.adviceType == AdviceType.USE)
        {
            this.buySection.SetActive(false);
            this.useSection.SetActive(true);
        }
        else
        {
            this.buySection.SetActive(true);
            this.useSection.SetActive(false);
        }
    }

	/// <summary>
	/// The response signal fires first, then the close listeners run, then this state is popped
	/// before the loadout state is pushed.
	/// </summary>
	public void Close(bool buy) {
        adviceResponseSignal.Fire(buy, adviceType);
		if (this.eventOnClose != null) {
			this.eventOnClose.Invoke ();
			this.eventOnClose.RemoveAllListeners ();
		}
		if (this._gameplayUIStateManager != null) {
			this._gameplayUIStateManager.currentModal = GameModal.NONE;
			this._gameplayUIStateManager.OnBackButtonEvent.RemoveAllListeners ();
		}
		SetCanvasActive (false);
        // Marks the loadout as a retry; for event loadouts the progress is set to one less than
        // the stored level value of the current state.
        this.bookKeepingMatchThreeLoadData.currentLoadoutData.retry = true;
        if (this.bookKeepingMatchThreeLoadData.currentLoadoutData is LoadoutEventData)
        {
            ((LoadoutEventData)this.bookKeepingMatchThreeLoadData.currentLoadoutData).SetProgress(this.playerLevelProgressSystem.GetLevelValue(bookKeepingMatchThreeLoadData.currentStateId)-1);
        }
        // Replaces the loadout data with the result of WithAction, whose second action quits match
        // three.
        this.bookKeepingMatchThreeLoadData.currentLoadoutData = this.bookKeepingMatchThreeLoadData.currentLoadoutData.WithAction(null, () =>
        {
            this._quitSystem.QuitFromMatchThree();
        });
        this._uiEvent.TriggerChangeActiveState (EnumButtonBehavior.GoToState, EnumState.Generic_Loadout, new ModalStruct());
        // Only a confirmed use or purchase turns the booster on in the loadout screen.
        if (buy) {
			CanvasGUILoadoutBooster.OnSetBoosterOn (_boosterType);
		}
	}

	public void ClickBuyButton() {
        if(this.adviceType == AdviceType.USE)
        {
            this.Close(true);
        }
        else if(this.adviceType == AdviceType.BUY)
        {
            if (this.playerStateDataMutator.IsCoinEnough(this.cost))
            {
                // Example: with a cost of 100 and 250 coins the check passes, 100 coins are spent
                // and the configured batch is added.
                this.playerStateDataMutator.UseCoin(cost, AnalyticsUtility.Booster_GetCoinUsageBooster(this._boosterType));
                int amountBought = (int)this.gameConfigGetter.GameConfig_Booster_GetBoosterAmountPurchase().Value;
                // The three shovel types report the purchase with type and amount; every other
                // booster fires the general bought signal with no arguments.
                if(this._boosterType == BoosterType.SHOVEL || this._boosterType == BoosterType.SHOVEL_STRIPE || this._boosterType == BoosterType.SHOVEL_AREA)
                {
                    this.inGameBoosterBoughtSignal.Fire(this._boosterType, amountBought);
                }
                else
                {
                    this.boosterBoughtSignal.Fire();
                }
                this.playerBoosterDataMutator.AddBoosterAmount(this._boosterData.boosterType, amountBought, PlayerBoosterSource.PLAYER);
                // Close runs before the reward data is set and the reward state is pushed, so the
                // reward screen opens on top of the loadout state.
                this.Close(true);
                this.bookKeepingRewardData.SetRewardTitle("UI-new/modal/notif-IAP-success");
                this.bookKeepingRewardData.SetRewardViewData(this.rewardSpriteData.ConvertBoosterToRewardViewData(this._boosterData, amountBought));
                if (this._uiEvent != null)
                {
                    this._uiEvent.TriggerChangeActiveState(EnumButtonBehavior.GoToState, EnumState.MainMenu_Reward, new ModalStruct());
                }
            }
            else
            {
                // Not enough coins: nothing is spent and no booster is added; the shop opens with
                // a source derived from the booster type.
                this.iapWindowOpenedSignal.Fire(AnalyticsUtility.IAP_GetIAPSourceForBooster(this._boosterType));
                this._uiEvent.TriggerChangeActiveState(EnumButtonBehavior.GoToState, EnumState.IAP_Shop, new ModalStruct());
            }
        }
	}

	/// <summary>
	/// Both the close button and the back button dismiss without buying.
	/// </summary>
	private void OnBackButtonPressed() {
		Close (false);
	}
}
