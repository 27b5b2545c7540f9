using System;
using System.Linq;
using Fentaza.Dreamscapes.Tutorial;
using Zenject;

namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// The home's tutorial sequences: a sequence is due at the player's level LevelRequirement until the player's
    /// tutorial data has it done; Activate picks the one due now and TriggerAutoStartTutorial starts it.
    /// </summary>
    public class EnvironmentTutorialController
    {
        [Inject] private PlayerTutorialDataMutator tutorialDataMutator;
        [Inject] private PlayerLevelProgressSystem playerLevelProgressSystem;
        [Inject] private EnvironmentTutorialSignals.SignalOnTriggerSequence signalOnTriggerSequence;

        private readonly DataSettings dataSettings;
        private EnvironmentTutorialSequenceData autoStartSequence;

        public EnvironmentTutorialController(DataSettings dataSettings)
        {
            this.dataSettings = dataSettings;
        }

        public void Activate()
        {
            autoStartSequence = GetTutorialSequence(playerLevelProgressSystem.GetLevelValue());
        }

        public bool HasUndoneTutorial(int level)
        {
            return GetTutorialSequence(level) != null;
        }

        /// <summary>
        /// The first sequence of the level not done yet; null when there is none.
        /// </summary>
        public EnvironmentTutorialSequenceData GetTutorialSequence(int level)
        {
            return dataSettings.TutorialSequences.FirstOrDefault(sequence =>
                sequence.LevelRequirement == level && !tutorialDataMutator.IsTutorialDone(sequence.Id));
        }

        public void TriggerAutoStartTutorial()
        {
            if (autoStartSequence != null)
                signalOnTriggerSequence.Fire(autoStartSequence.Id);
        }

        [Serializable]
        public class SceneSettings
        {
        }

        [Serializable]
        public class DataSettings
        {
            public EnvironmentTutorialSequenceData[] TutorialSequences = new EnvironmentTutorialSequenceData[0];
        }
    }
}
