/*
 * Shows and hides a reshuffle canvas and swaps two particle effects while a match-three board
 * reshuffles. Game state changes drive visibility through the Animator's "Show" flag. Entering
 * ON_RESHUFFLE shows it, FREE_CONTROL hides it, and other states leave it as it is. The reshuffle
 * begin and end signals only toggle the particle objects, so the particles and the canvas change
 * separately.
 */
using UnityEngine;
using Zenject;
using Fentaza.Dreamscapes;

public class CanvasReshuffle : MonoBehaviour {
    [Inject]
    GameStateBeforeSignal _gameStateBeforeSignal;
    [Inject]
    GameStateSignal _gameStateAfterSignal;
    [Inject]
    GameController _gameController;
    [Inject] MatchThreeSignal.ReshuffleBeginSignal onReshuffleBegin;
    [Inject] MatchThreeSignal.ReshuffleEndSignal onReshuffleEnd;

    //Components
    Animator _animator;

    public GameObject particleReshuffleBegin;
    public GameObject particleReshuffleFinish;

    void Awake() {
        // Cached once here. Without an Animator on the same object, SetCanvasActive throws on the
        // next handled state change.
        _animator = GetComponent<Animator>();
    }

    void Start() {
        // Subscribing happens in Start, after injection has filled these fields. OnDestroy removes
        // each subscription, so the signals never call back into a destroyed instance.
        onReshuffleBegin.Listen(OnBeginShuffling);
        onReshuffleEnd.Listen(OnFinishShuffling);
        _gameStateAfterSignal.Listen(OnGameStateChanged);
    }

    private void OnDestroy() {
        onReshuffleBegin.Unlisten(OnBeginShuffling);
        onReshuffleEnd.Unlisten(OnFinishShuffling);
        _gameStateAfterSignal.Unlisten(OnGameStateChanged);
    }

    void OnGameStateBeforeChanged(GameState oldGameState, GameState newGameState) {
        if (oldGameState == GameState.ON_RESHUFFLE) {
            OnFinishShuffling();
        }
    }

    void OnGameStateChanged(GameState newGameState) {
        if (newGameState == GameState.ON_RESHUFFLE) {
            SetCanvasActive(true);
        } else if (newGameState == GameState.FREE_CONTROL) {
            SetCanvasActive(false);
        }
    }

    /// <summary>
    /// Event that is executed when the reshuffling event first begins.
    /// </summary>
    void OnBeginShuffling() {
        //Do not call SetCanvasActive here!
        //Refer to GameStateReshuffle.ExecuteAnimation() 
        //to see why we shouldn't call SetCanvasActive at this point.

        if (particleReshuffleBegin != null) {
            particleReshuffleBegin.SetActive(true);
        }

        if (particleReshuffleFinish != null) {
            particleReshuffleFinish.SetActive(false);
        }
    }

    /// <summary>
    /// Event that is executed when the reshuffling event finishes.
    /// </summary>
    void OnFinishShuffling() {
        // This mirrors OnBeginShuffling, with the finish particle replacing the begin one. Either
        // particle may be left unassigned.
        if (particleReshuffleBegin != null) {
            particleReshuffleBegin.SetActive(false);
        }

        if (particleReshuffleFinish != null) {
            particleReshuffleFinish.SetActive(true);
        }
    }

    public void SetCanvasActive(bool active) {
        _animator.SetBool("Show", active);
    }
}
