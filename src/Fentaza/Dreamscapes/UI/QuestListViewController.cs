using Dreamscapes.Quest;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace Fentaza.Dreamscapes.UI
{
    /// <summary>
    /// The quest list window (state Encyclopedia_Quest): each time it opens, a row per active quest, made from the row
    /// template, with the dust the quest costs; a row can be taken only while the player's dust pays for it, and the
    /// not-enough-dust panel shows only while it pays for none. Taking a
    /// quest closes the window and starts it: it becomes the book-keeping's finished quest, and
    /// QuestFinishedPendingSignal lets the home play what its goal asks for.
    /// </summary>
    public class QuestListViewController : MonoBehaviour
    {
        [Inject] private QuestSystem questSystem;
        [Inject] private PlayerStateData playerStateData;
        [Inject] private BookKeepingQuestData bookKeepingQuestData;
        [Inject] private GlobalSignal.QuestFinishedPendingSignal questFinishedPendingSignal;
        [Inject] private ChangeStateSignal changeStateSignal;
        [Inject] private UIEvent uiEvent;

        public Transform rowContainer;
        public Button rowTemplate;

        private void OnEnable()
        {
            changeStateSignal.Listen(OnChangeState);
        }

        private void OnDisable()
        {
            changeStateSignal.Unlisten(OnChangeState);
        }

        private void OnChangeState(EnumButtonBehavior behavior, EnumState state)
        {
            if (behavior != EnumButtonBehavior.GoToState || state != EnumState.Encyclopedia_Quest)
                return;

            foreach (Transform row in rowContainer)
            {
                row.gameObject.SetActive(false);
                Destroy(row.gameObject);
            }
            foreach (Quest quest in questSystem.GetAllActiveQuests())
            {
                AddRow(quest);
            }
            GetComponentInChildren<NotEnoughDustViewController>(true).gameObject.SetActive(!questSystem.IsDustEnough());
        }

        private void AddRow(Quest quest)
        {
            Button row = Instantiate(rowTemplate, rowContainer);
            row.name = quest.questId;
            row.transform.Find("Cost").GetComponent<Text>().text = quest.Cost.ToString();
            row.interactable = playerStateData.star.Value >= quest.Cost;
            row.gameObject.SetActive(true);
            row.onClick.AddListener(() => StartQuest(quest));
        }

        private void StartQuest(Quest quest)
        {
            bookKeepingQuestData.finishedQuest = new FinishedQuest(quest);
            uiEvent.TriggerChangeActiveState(EnumButtonBehavior.PopState, EnumState.None);
            questFinishedPendingSignal.Fire();
        }
    }
}
