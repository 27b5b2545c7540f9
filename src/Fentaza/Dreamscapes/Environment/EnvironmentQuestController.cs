/*
 * While active, moves the environment into a quest-specific state whenever the
 * quest-finished-pending signal fires. Activate subscribes to both quest signals and Deactivate
 * unsubscribes from them. The finished quest is read from the shared BookKeepingQuestData, since
 * the handlers take no arguments.
 */
using Zenject;

namespace Fentaza.Dreamscapes.Environment
{
    public class EnvironmentQuestController : IInitializable, IActivatable, IDeactivatable
    {
        [Inject]
        private EnvironmentStateHandler stateHandler;

        [Inject]
        private GlobalSignal.QuestFinishedSignal questFinishSignal;

        [Inject]
        private GlobalSignal.QuestFinishedPendingSignal questFinishedPendingSignal;

        [Inject]
        private global::Dreamscapes.Quest.QuestSystem questSystem;

        [Inject]
        private BookKeepingQuestData questData;

        public void Initialize()
        {
        }

        public void Activate()
        {
            questFinishedPendingSignal.Listen(OnQuestFinishedPending);
            questFinishSignal.Listen(OnQuestFinished);
        }

        public void Deactivate()
        {
            questFinishedPendingSignal.Unlisten(OnQuestFinishedPending);
            questFinishSignal.Unlisten(OnQuestFinished);
        }

        /// <summary>
        /// Reads questData.finishedQuest, which must already be set when this signal fires.
        /// </summary>
        private void OnQuestFinishedPending()
        {
            // Goal types not listed here leave the environment state unchanged. Only the Decorate
            // case passes true as the third argument to ChangeState.
            switch (questData.finishedQuest.Quest.Goal)
            {
                case global::Dreamscapes.Quest.Quest.GoalType.Decorate:
                    stateHandler.ChangeState(EnvironmentStates.Decorate, questData.finishedQuest.Id, true);
                    break;
                case global::Dreamscapes.Quest.Quest.GoalType.Fix:
                    stateHandler.ChangeState(EnvironmentStates.Fix, questData.finishedQuest.Id);
                    break;
                case global::Dreamscapes.Quest.Quest.GoalType.EndDay:
                    stateHandler.ChangeState(EnvironmentStates.EndDay, questData.finishedQuest.Id);
                    break;
                case global::Dreamscapes.Quest.Quest.GoalType.Dialogue:
                    stateHandler.ChangeState(EnvironmentStates.Dialogue, questData.finishedQuest.Id);
                    break;
            }
        }

        private void OnQuestFinished()
        {
        }
    }
}
