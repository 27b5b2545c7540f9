/*
 * A tutorial data asset that adds two inspector-set UnityEvent fields, OnStartActions and
 * OnFinishActions.
 */
using UnityEngine;
using UnityEngine.Events;

namespace Fentaza.Dreamscapes.Tutorial
{
    [CreateAssetMenu(menuName = "Dreamscapes/Tutorial Data/Environment Tutorial Data", fileName = "Environment Tutorial Data")]
    public class EnvironmentTutorialData: TutorialData
    {
        public UnityEvent OnStartActions;
        public UnityEvent OnFinishActions;
    }
}
