using System.Collections.Generic;
using Slate;
using UnityEngine;

namespace Fentaza.Dreamscapes.Cinematics.Manager
{
    /// <summary>
    /// Plays the quests' cutscenes at home, one at a time in the order they are asked for: a quest's pre-cutscene (the
    /// cutscene prefab Resources "Environment/Cutscenes/QUEST-0") when the quest comes, its post-cutscene
    /// ("Environment/Cutscenes/QUEST-1") once it is done; a quest without one plays nothing. When the last one asked for
    /// has stopped, SlateCutsceneEvent.Fire_CutsceneFinished tells that they all have played.
    /// </summary>
    public static class DecorateCinematicManager
    {
        public const string CutscenePath = "Environment/Cutscenes/";

        private static readonly Queue<Cutscene> queue = new Queue<Cutscene>();
        private static Cutscene playing;

        public static void CallPreCutscene(string questId)
        {
            Call(questId, CutsceneType.PreCutscene);
        }

        public static void CallPostCutscene(string questId)
        {
            Call(questId, CutsceneType.PostCutscene);
        }

        private static void Call(string questId, CutsceneType cutsceneType)
        {
            Cutscene cutscene = Resources.Load<Cutscene>(CutscenePath + questId + "-" + (int)cutsceneType);
            if (cutscene == null)
            {
                Debug.Log("No " + cutsceneType + " for quest " + questId);
                return;
            }

            // Cutscenes wait in the queue only while one plays, so with none playing (or the one playing gone with its
            // scene) the queue starts anew.
            if (playing != null)
            {
                queue.Enqueue(cutscene);
                return;
            }
            queue.Clear();
            queue.Enqueue(cutscene);
            PlayNext();
        }

        private static void PlayNext()
        {
            if (queue.Count == 0)
            {
                playing = null;
                SlateCutsceneEvent.Fire_CutsceneFinished();
                return;
            }

            Cutscene cutscene = Object.Instantiate(queue.Dequeue());
            playing = cutscene;
            cutscene.Play(() =>
            {
                Object.Destroy(cutscene.gameObject);
                PlayNext();
            });
        }
    }
}
