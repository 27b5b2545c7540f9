/*
 * Plays Animator triggers for booster activation and deactivation by adding its own listeners to
 * the base class's two events.
 */
using UnityEngine;
using UnityEngine.Events;

[RequireComponent (typeof (Animator))]
public class ToggleBoosterUsedAnimator : ToggleBoosterUsed {
    Animator _animator;
    /// <summary>
    /// Must match trigger parameter names in the Animator controller.
    /// </summary>
    public string triggerOnParameterName = "Trigger-Enter";
    public string triggerOffParameterName = "Trigger-Exit";

    private void Awake () {
        _animator = GetComponent<Animator> ();
    }
    protected override void OnEnable () {
        // Listeners are added on each enable and removed on each disable, so re-enabling never
        // adds a second call per event.
        base.OnEnable ();
        eventOnBoosterActivated.AddListener (HandleBoosterActivated);
        eventOnBoosterDeactivated.AddListener (HandleBoosterDeactivated);
    }
    protected override void OnDisable () {
        base.OnDisable ();
        eventOnBoosterActivated.RemoveListener (HandleBoosterActivated);
        eventOnBoosterDeactivated.RemoveListener (HandleBoosterDeactivated);
    }

    void HandleBoosterActivated () {
        if (_animator != null) {
            _animator.SetTrigger (triggerOnParameterName);
        }
    }

    void HandleBoosterDeactivated () {
        if (_animator != null) {
            _animator.SetTrigger (triggerOffParameterName);
        }
    }
}
