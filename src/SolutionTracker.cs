/*
 * Shows a move hint after the player has been idle for a while. Game-state signals start tracking
 * when ON_PLAYER_CHOOSE begins and stop it when that state is left or a reshuffle starts, and
 * stopping hides both hint objects. The tracking coroutine finds a best tile or swap pair for the
 * configured mechanic, waits solutionInterval seconds of counted time, and then places the hint
 * objects on the move it found. CheckSolvable separately answers whether any move exists for the
 * current mechanic.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Zenject;
using System;

public class SolutionTracker : MonoBehaviour
{
	[Inject] GameStateBeforeSignal _gameStateBeforeSignal;
    [Inject] GameStateSignal _gameStateAfterSignal;
    [Inject] private MatchThreeSetting _matchThreeSetting;
    [Inject] private PlayerInputController _playerInputController;
    [Inject] private GameController _gameController;
    [Inject] private SolutionCheckerSystem _solutionCheckerSystem;
    [Inject] Fentaza.Dreamscapes.BookKeepingMatchThreeData bookKeepingMatchThreeData;

    public GameObject particleSuggester;
	public GameObject additionalParticleSuggester;

    public float solutionInterval = 5f;
    float currentTimer = 0f;
    Tile _chosenTile;

    SwapTilePair _chosenPair;

    /// <summary>
    /// At most one tracking coroutine runs, because StartTracking stops the previous one first.
    /// </summary>
    Coroutine coroutineTracker;

    void Start()
    {
        // Both hints stay hidden until a tracking run places them.
        particleSuggester.SetActive(false);
        additionalParticleSuggester.SetActive(false);

        _gameStateBeforeSignal.Listen(OnGameStateBeforeChanged);
        _gameStateAfterSignal.Listen(OnGameStateAfterChanged);
    }

    private void OnDestroy()
    {
        _gameStateBeforeSignal.Unlisten(OnGameStateBeforeChanged);
        _gameStateAfterSignal.Unlisten(OnGameStateAfterChanged);
    }

	public void StartTracking(){
        if (coroutineTracker != null)
        {
            StopCoroutine(coroutineTracker);
        }

        coroutineTracker = StartCoroutine(DelayTrackSolution());
	}

    public void StopTracking()
    {
        if (coroutineTracker != null)
        {
            StopCoroutine(coroutineTracker);
        }

        particleSuggester.SetActive(false);
        additionalParticleSuggester.SetActive(false);

        // Set to null so the next StartTracking finds no coroutine to stop.
        coroutineTracker = null;
    }

    public void SetChosenPair(SwapTilePair stp, bool forceTimer = false)
    {
        _chosenPair = stp;
    }

    //DEPENDENCY

    private void OnGameStateBeforeChanged(GameState oldGameState, GameState nextGameState)
    {
        // Leaving the choosing state, whatever the next state is, hides the hint and stops the
        // timer.
        if (oldGameState == GameState.ON_PLAYER_CHOOSE)
        {
            StopTracking();
        }
    }

    private void OnGameStateAfterChanged(GameState newGameState)
    {
        if (newGameState == GameState.ON_PLAYER_CHOOSE)
        {
            StartTracking();
        }
        else if (newGameState == GameState.ON_RESHUFFLE)
        {
          StopTracking();
        }
    }

    public bool CheckSolvable()
    {
        bool solvable = false;
        // Any other mechanic type reports that no move exists.
        if (_matchThreeSetting.mechanicType == MechanicType.CHOOSE)
        {
            _chosenTile = _solutionCheckerSystem.GetBestTile();
            solvable = (_chosenTile != null);
        }
        else if (_matchThreeSetting.mechanicType == MechanicType.SWAP)
        {
            SwapTilePair _chosen = _solutionCheckerSystem.GetBestSwapTile(true);
            solvable = (_chosen != null);
        }

        return solvable;
    }

    IEnumerator DelayTrackSolution()
    {
        // Each run restarts the timer from zero, so the hint waits a full interval after every
        // start of tracking.
        currentTimer = 0f;
        bool hasSolution = false;

		particleSuggester.SetActive(false);
		additionalParticleSuggester.SetActive(false);

		if (_matchThreeSetting.mechanicType == MechanicType.CHOOSE)
		{
			// A tile found earlier, for example by CheckSolvable, is reused; a new tile is looked
			// up only when none is held.
			if (_chosenTile == null)
			{
				_chosenTile = _solutionCheckerSystem.GetBestTile();
			}
			hasSolution = ( _chosenTile != null );

		}else if (_matchThreeSetting.mechanicType == MechanicType.SWAP){
            _chosenPair = _solutionCheckerSystem.GetBestSwapTile();
            hasSolution = (_chosenPair != null);
        }

        if (!hasSolution)
        {
            Debug.Log("No Solution Bro!!!");
        }
        else
        {
            // Time counts only after the tutorial has ended and only in ON_PLAYER_CHOOSE. With the
            // 5 s default, two seconds spent in another state push the hint to seven seconds after
            // tracking starts.
            while (currentTimer < solutionInterval)
            {
                if(bookKeepingMatchThreeData.tutorialEnd)
                {
                    if (_gameController.currentGameState.Equals(GameState.ON_PLAYER_CHOOSE))
                    {
                        currentTimer += Time.deltaTime;
                    }
                }

                yield return null;
            }

            if (_matchThreeSetting.mechanicType == MechanicType.CHOOSE)
            {
                particleSuggester.transform.position = _chosenTile.transform.position;
                particleSuggester.SetActive(true);
            }else if(_matchThreeSetting.mechanicType == MechanicType.SWAP)
            {
                // A new pair is looked up once per frame until the pair is valid or no pair
                // remains.
                while (_chosenPair != null && !_chosenPair.IsSwapValid)
                {
                    Debug.LogError("Invalid Swap Found");
                    _chosenPair = _solutionCheckerSystem.GetBestSwapTile();
                    yield return null;
                }

                if (_chosenPair != null)
                {
                    if (_chosenPair.tile1 != null && _chosenPair.tile2 != null)
                    {
                        // No hint is shown when both tiles are explosive.
                        if (!_chosenPair.tile1.IsExplosive || !_chosenPair.tile2.IsExplosive)
                        {
                            // tile1 gets the main hint and tile2 gets the additional one.
                            particleSuggester.transform.position = _chosenPair.tile1.transform.position;
                            particleSuggester.SetActive(true);

                            // Fairy suggestion.
                            additionalParticleSuggester.transform.position = _chosenPair.tile2.transform.position;
                            additionalParticleSuggester.SetActive(true);
                        }
                    }
                }
                else
                {
                    Debug.LogError("No Swap Found");
                }
            }
        }

        yield return null;
    }
}
