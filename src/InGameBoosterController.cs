/*
 * Selects and applies in-game boosters: SetActiveBooster picks the injected booster of the
 * matching type, and UseActiveBooster applies it to a tile, spends one from the player's stock and
 * announces the use. boosterReady turns false on use and true again whenever the state changes to
 * Run.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UniRx;
using Zenject;
using Fentaza.Dreamscapes;

public class InGameBoosterController : MonoBehaviour
{
	#region REF
	[Inject]
	List<IInGameBooster> boosterList;

	[Inject]
	private GameStateSignal _gameStateAfterSignal;

	[Inject]
	private PlayerInputController _playerInputController;

	[Inject]
	private PlayerBoosterDataMutator playerBoosterDataMutator;

    [Inject]
    private Fentaza.Dreamscapes.GlobalSignal.InGameBoosterUsedSignal inGameBoosterUsed;

    [Inject]
    private Fentaza.Dreamscapes.GlobalSignal.InGameBoosterActivatedSignal inGameBoosterActivatedSignal;
    #endregion

    #region PROPERTIES
    public IInGameBooster activeBooster { get; private set; }

    public BoolReactiveProperty boosterReady { get; private set; }
    #endregion

    void Start()
	{
		// Created in Start, so reading boosterReady before Start runs gives null.
		boosterReady = new BoolReactiveProperty (true);

		this._gameStateAfterSignal.Listen (OnGameStateChanged);
	}

	void OnGameStateChanged(GameState newGameState) {
		if (newGameState == GameState.Run) {
			boosterReady.Value = true;
		}
	}

	public bool CanUseBooster(BoosterType booster)
	{
		return false;
	}

	public void SetActiveBooster (BoosterType booster)
	{
		// The activated signal fires before the NONE and not-found checks, so it goes out even
		// when no booster matched.
		activeBooster = boosterList.FirstOrDefault ((b) => b.Type == booster);
        inGameBoosterActivatedSignal.Fire(booster);
        if (booster == BoosterType.NONE) {
			return;
		}
		if (activeBooster == null) {
			Debug.LogError ("Error bosster of type " + booster + " is not found on the scene, please call a programmer");
		}
	}

	public void UseActiveBooster (Tile tile)
	{
		boosterReady.Value = false;
		activeBooster.Use (tile);
		// Set after Use; when invoked it smashes the booster's tile through the input controller
		// and clears activeBooster.
		activeBooster.OnAnimationSmash = (animateAfterSmash) => {
			this._playerInputController.SmashTile(this.activeBooster.SmashedTile, animateAfterSmash);
			this.activeBooster = null;
		};
		playerBoosterDataMutator.UseBoosterAmount(activeBooster.Type, 1);
        inGameBoosterUsed.Fire(activeBooster.Type);
	}
}
