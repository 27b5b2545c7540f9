/*
 * Starts a tutorial sequence when the UI moves to the loadout screen. Initialize subscribes to UI
 * state changes and Dispose removes the same handler, so the two calls must come in pairs. On each
 * GoToState change that leaves the loadout screen active, every configured sequence whose level
 * requirement equals the player's current level, and which is not yet recorded as done, is fired
 * by its id.
 */
using System;
using Zenject;
using Fentaza.Dreamscapes;
using Fentaza.Dreamscapes.Tutorial;
using Fentaza.Dreamscapes.UI;

public class EnvironmentBoosterTutorialListener : IInitializable, IDisposable
{
    [Inject] PlayerLevelProgressSystem playerLevelProgressSystem;
    [Inject] PlayerTutorialDataMutator tutorialDataMutator;
    [InjectOptional] EnvironmentTutorialSignals.SignalOnTriggerSequence signalOnTriggerSequence;
    [Inject] UIModelStateChangedSignal uiModelStateChangedSignal;
    [Inject] UIModel _uiModel;

    private readonly SceneSettings sceneSettings;

    public EnvironmentBoosterTutorialListener(SceneSettings sceneSettings)
    {
        this.sceneSettings = sceneSettings;
    }

    public void Initialize()
    {
        uiModelStateChangedSignal.Listen(HandleUIModelStateChanged);
    }

    public void Dispose()
    {
        uiModelStateChangedSignal.Unlisten(HandleUIModelStateChanged);
    }

    /// <summary>
    /// The gate reads _uiModel.activeState rather than the newState argument, so it depends on the
    /// model already holding the new state when this signal fires.
    /// </summary>
    void HandleUIModelStateChanged(EnumButtonBehavior buttonBehavior, EnumState newState)
    {
        if (buttonBehavior != EnumButtonBehavior.GoToState)
            return;
        
        if (_uiModel.activeState.Name != EnumState.Generic_Loadout)
            return;
        
        // Every entry is checked and matching entries fire in array order. For example, two
        // sequences with LevelRequirement 3 and a player at level 3 both fire unless they are
        // already done.
        for (int i = 0; i < sceneSettings.environmentBoosterTutorialSequenceDatas.Length; i++)
        {
            if (sceneSettings.environmentBoosterTutorialSequenceDatas[i].LevelRequirement != playerLevelProgressSystem.GetLevelValue())
                continue;
            // An entry with an empty or null id is logged and skipped instead of being fired.
            if (string.IsNullOrEmpty(sceneSettings.environmentBoosterTutorialSequenceDatas[i].Id))
            {
                UnityEngine.Debug.Log("Sequence id is empty or null");
            }
            else if (!tutorialDataMutator.IsTutorialDone(sceneSettings.environmentBoosterTutorialSequenceDatas[i].Id))
            {
                signalOnTriggerSequence.Fire(sceneSettings.environmentBoosterTutorialSequenceDatas[i].Id);
            }
        }
    }

    /// <summary>
    /// Serializable so it can be edited as a field of the installer's Settings and bound from there
    /// into this class's constructor.
    /// </summary>
    [Serializable]
    public class SceneSettings
    {
        public EnvironmentTutorialSequenceData[] environmentBoosterTutorialSequenceDatas;
    }
}
