/*
 * Static event hub that lets cutscene, quest, task and dialogue code signal each other without
 * holding references. A sender calls a Fire_ method, which invokes the matching static event with
 * its arguments, or does nothing when no handler is attached. Because the events are static, each
 * subscriber stays referenced until it unsubscribes, so components pair += with -= as
 * FairyMovement does in OnEnable and OnDisable. Handlers run synchronously inside the Fire_ call
 * in the order they were added, and an exception in one stops the rest.
 */
using Slate;
using UnityEngine;
using Zenject;
using UnityEngine.SceneManagement;

namespace Fentaza.Dreamscapes.Cinematics.Manager
{
    public static class SlateCutsceneEvent
    {
        public delegate void CutsceneDelegate_QuestID(string questId);
        public static event CutsceneDelegate_QuestID OnDoingQuestEvent;
        public static void Fire_OnDoingQuest(string questId)
        {
            if (OnDoingQuestEvent != null)
                OnDoingQuestEvent(questId);
        }

        public delegate void LoadCutscene(string questId, CutsceneType cutsceneType);
        public static event LoadCutscene OnLoadCutsceneEvent;
        /// <summary>
        /// The cutscene type is passed through untouched; the hub loads nothing itself and only
        /// notifies subscribers.
        /// </summary>
        public static void Fire_OnLoadCutscene(string questId, CutsceneType cutsceneType)
        {
            if (OnLoadCutsceneEvent != null)
                OnLoadCutsceneEvent(questId, cutsceneType);
        }

        public delegate void CutsceneDelegate();
        public static event CutsceneDelegate OnPauseCutsceneEvent;
        public static void Fire_OnPauseCutscene()
        {
            if (OnPauseCutsceneEvent != null)
                OnPauseCutsceneEvent();
        }

        public static event CutsceneDelegate OnResumeCutsceneEvent;
        public static void Fire_OnResumeCutscene()
        {
            if (OnResumeCutsceneEvent != null)
                OnResumeCutsceneEvent();
        }

        /// <summary>
        /// Shared by the skip and pre-cutscene events, which pass along the Slate Cutscene instance
        /// they concern.
        /// </summary>
        public delegate void CutsceneDelegate_Arg(Cutscene _cutscene);
        public static event CutsceneDelegate_Arg OnSkipCutsceneEvent;
        public static void Fire_OnSkipCutscene(Cutscene _cutscene)
        {
            if (OnSkipCutsceneEvent != null)
                OnSkipCutsceneEvent(_cutscene);
        }

        public static event CutsceneDelegate_Arg OnPlayPreCutsceneEvent;
        public static void Fire_OnPlayPreCutsceneEvent(Cutscene _cutscene)
        {
            if (OnPlayPreCutsceneEvent != null)
                OnPlayPreCutsceneEvent(_cutscene);
        }

        public static event CutsceneDelegate_QuestID OnAddNewTaskEvent;
        public static void Fire_OnAddNewTask(string questId)
        {
            if (OnAddNewTaskEvent != null)
                OnAddNewTaskEvent(questId);
        }

        public static event CutsceneDelegate OnCutsceneFinishedEvent;
        public static void Fire_CutsceneFinished()
        {
            if (OnCutsceneFinishedEvent != null)
                OnCutsceneFinishedEvent();
        }

        public delegate void CutsceneDelegate_Bool(bool begin);
        public static event CutsceneDelegate_Bool OnCutsceneBeginEvent;
        /// <summary>
        /// The flag reaches handlers as the delegate's begin argument; FairyMovement uses it to
        /// show or hide its child objects.
        /// </summary>
        public static void Fire_CutsceneBegin(bool setActiveGO)
        {
            if (OnCutsceneBeginEvent != null)
                OnCutsceneBeginEvent(setActiveGO);
        }

        public delegate void DialogueDelegate(string id, bool value);
        public static event DialogueDelegate OnCloseDialogueEvent;
        /// <summary>
        /// Close, dialogue-finished and finish-dialogue are three separate events with the same
        /// signature, so a handler hears only the one it subscribed to; value is true when the
        /// caller omits it.
        /// </summary>
        public static void Fire_CloseDialogue(string id, bool value = true)
        {
            if (OnCloseDialogueEvent != null)
                OnCloseDialogueEvent(id, value);
        }

        public static event DialogueDelegate OnDialogueFinishedEvent;
        public static void Fire_DialogueFinished(string id, bool value = true)
        {
            if (OnDialogueFinishedEvent != null)
                OnDialogueFinishedEvent(id, value);
        }

        public static event DialogueDelegate OnFinishDialogueEvent;
        public static void Fire_FinishDialogue(string id, bool value = true)
        {
            if (OnFinishDialogueEvent != null)
                OnFinishDialogueEvent(id, value);
        }

        public delegate void ChangeDialogueDelegate(string id);
        public static event ChangeDialogueDelegate OnChangeDialogueEvent;
        public static void Fire_ChangeDialogue(string id)
        {
            if (OnChangeDialogueEvent != null)
                OnChangeDialogueEvent(id);
        }

        /// <summary>
        /// Reuses the quest-id delegate, so its handlers receive just the quest id string.
        /// </summary>
        public static event CutsceneDelegate_QuestID OnNewTaskWindowEnter;
        public static void Fire_NewTaskWindowEnter(string questId)
        {
            if (OnNewTaskWindowEnter != null)
                OnNewTaskWindowEnter(questId);
        }
    }
}
