/*
 * Turns the in-game booster signal into two inspector events and listens only while enabled:
 * BoosterType.NONE raises the deactivated event, and any other booster raises the activated one.
 */
using Zenject;
using UnityEngine;
using UnityEngine.Events;
using Fentaza;
using Fentaza.Dreamscapes;
using static Fentaza.Dreamscapes.GlobalSignal;

public class ToggleBoosterUsed : MonoBehaviour {
    [Inject] InGameBoosterActivatedSignal inGameBoosterActivatedSignal;
    public UnityEvent eventOnBoosterActivated;
    public UnityEvent eventOnBoosterDeactivated;

    protected virtual void OnEnable () {
        inGameBoosterActivatedSignal.Listen (HandleInGameBoosterActivated);
    }

    protected virtual void OnDisable () {
        inGameBoosterActivatedSignal.Unlisten (HandleInGameBoosterActivated);
    }

    void HandleInGameBoosterActivated (BoosterType boosterType) {
        if (boosterType != BoosterType.NONE) {
            eventOnBoosterActivated?.Invoke ();
        } else {
            eventOnBoosterDeactivated?.Invoke ();
        }
    }
}
