/*
 * A component that gets a quest data mutator and a quest-finished signal through Zenject
 * injection, and holds a quest asset and an initial active flag set in the inspector.
 */
using AdvancedInspector;
using Fentaza.Dreamscapes;
using static Fentaza.Dreamscapes.GlobalSignal;
using UnityEngine;
using Zenject;

public class EnableGameObjectAfterQuest : MonoBehaviour
{
    public bool InitialStateIsActive;

    [Inject] private PlayerQuestDataMutator playerData;
    [Inject] private QuestFinishedSignal questFinishedSignal;
    [DontAllowSceneObject] public QuestModel model;

    private void Awake()
    {
    }

    private void OnDestroy()
    {
    }

    private void CheckQuestAndActivate()
    {
    }
}
