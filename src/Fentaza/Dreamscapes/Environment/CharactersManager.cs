/*
 * Shows only the characters that active quests call for. Once the injected quest system reports it
 * is loaded, it hides every GameObject in CharactersDictionary. It then re-enables those named in
 * each active quest's ActiveNpcs, and repeats the full scan whenever a quest is added.
 */
using Dreamscapes.Quest;
using System.Collections;
using System.Linq;
using UnityEngine;
using Zenject;

namespace Fentaza.Dreamscapes.Environment
{
    public class CharactersManager : MonoBehaviour
    {

        public EnvironmentMap.StringGameObjectDictionary CharactersDictionary;

        [Inject] private global::Dreamscapes.Quest.QuestSystem questSystem;

        private void OnEnable()
        {
            questSystem.onQuestAdded += OnQuestAdded;
        }

        private void OnDisable()
        {
            questSystem.onQuestAdded -= OnQuestAdded;
        }

        private void Start()
        {
            StartCoroutine(Initialize());
        }

        /// <summary>
        /// Polls once per frame until the quest system is loaded, since active quests cannot be
        /// read before then.
        /// </summary>
        IEnumerator Initialize()
        {
            while (!questSystem.IsLoaded)
            {
                yield return null;
            }

            ScanActiveQuests();
        }

        private void ScanActiveQuests()
        {
            // Everything is hidden first, so characters from quests that are no longer active
            // disappear. A name listed by several quests is simply enabled again.
            var entities = CharactersDictionary.Values.ToList();
            for (int i = 0; i < entities.Count; i++)
            {
                entities[i].SetActive(false);
            }

            var activeQuests = questSystem.GetAllActiveQuests();
            for (var i = 0; i < activeQuests.Count; i++)
            {
                ActivateNpcs(activeQuests[i].ActiveNpcs);
            }
        }

        private void ActivateNpcs(string[] activeNpcs)
        {
            for (var i = 0; i < activeNpcs.Length; i++)
            {
                ActivateNpc(activeNpcs[i]);
            }
        }

        private void ActivateNpc(string characterKey)
        {
            // Keys missing from the dictionary are skipped silently.
            if (!CharactersDictionary.ContainsKey(characterKey))
            {
                return;
            }

            CharactersDictionary[characterKey].SetActive(true);
        }

        private void OnQuestAdded(string questId, global::Dreamscapes.Quest.Quest quest)
        {
            ScanActiveQuests();
        }

    }

}
