using UnityEngine;

namespace Fentaza.Dreamscapes.Tutorial
{
    /// <summary>
    /// A tutorial sequence of the home, started at the player's level LevelRequirement until it is done.
    /// </summary>
    [CreateAssetMenu(menuName = "Dreamscapes/Tutorial Data/Environment Tutorial Sequence", fileName = "Environment Tutorial Sequence")]
    public class EnvironmentTutorialSequenceData : TutorialData
    {
        public int LevelRequirement;
    }
}
