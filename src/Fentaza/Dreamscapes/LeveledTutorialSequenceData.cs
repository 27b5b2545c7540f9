using UnityEngine;

namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// A tutorial sequence shown in one level; the payload of the tutorial start/finish signals.
    /// </summary>
    [CreateAssetMenu(menuName = "Match 3/Tutorial Data/Leveled Tutorial Sequence Data")]
    public class LeveledTutorialSequenceData : ScriptableObject
    {
    }
}
