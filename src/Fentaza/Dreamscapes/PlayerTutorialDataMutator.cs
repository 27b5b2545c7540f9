/*
 * Reads and changes the player's tutorial progress held in the injected PlayerTutorialData, which
 * keeps two separate stores: a collection of done keys for environment tutorials and a key-to-bool
 * dictionary for match-three tutorials. The match-three side creates its dictionary when needed.
 * It fills an unknown key from PlayerDataManager the first time that key is queried, and it saves
 * through PlayerDataManager on every write.
 */
using UnityEngine;
using Zenject;
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections.Generic;

namespace Fentaza.Dreamscapes
{
    public class PlayerTutorialDataMutator
    {
        [Inject] PlayerTutorialData playerTutorialData;
        [Inject] private PlayerDataManager playerDataManager;

        #region Operation
        public void SetTutorialEnvironmentData(ObscuredStringReactiveCollection val)
        {
            playerTutorialData.tutorialDoneKeys = val;
        }

        public void SetTutorialEnvironmentData(List<string> val)
        {
            playerTutorialData.tutorialDoneKeys = new ObscuredStringReactiveCollection(val);
        }

        public void ClearTutorialEnvironment(string val)
        {
            // A key that is already present is not added again, so each key appears only once.
            if (!playerTutorialData.tutorialDoneKeys.Contains(val))
            {
                playerTutorialData.tutorialDoneKeys.Add(val);
            }
        }

        public bool IsTutorialDone(string key)
        {
            return playerTutorialData.tutorialDoneKeys.Contains(key);
        }

        public void SetTutorialMatchThreeData(Dictionary<string, bool> val)
        {
            // A null argument is stored as an empty dictionary.
            if (val == null)
            {
                val = new Dictionary<string, bool>();
            }
            playerTutorialData.tutorialMatchThreeDoneKeys = val;
        }

        public bool IsMatchThreeTutorialDone(string key)
        {
            if (playerTutorialData.tutorialMatchThreeDoneKeys == null)
            {
                playerTutorialData.tutorialMatchThreeDoneKeys = new Dictionary<string, bool>();
            }

            // Cached answers, true or false alike, are returned without asking PlayerDataManager
            // again.
            if (playerTutorialData.tutorialMatchThreeDoneKeys.ContainsKey(key))
            {
                return playerTutorialData.tutorialMatchThreeDoneKeys[key];
            }
            else
            {
                // On the first query for a key, the answer comes from PlayerDataManager and is
                // cached through SetMatchThreeTutorialDone, which also triggers a save.
                bool isClear = playerDataManager.IsTutorialClear(key);
                SetMatchThreeTutorialDone(key, isClear);
                return isClear;
            }
        }

        public void ClearMatchThreeTutorial(string key)
        {
            SetMatchThreeTutorialDone(key, true);
        }

        public void SetMatchThreeTutorialDone(string key, bool done)
        {
            if (playerTutorialData.tutorialMatchThreeDoneKeys == null)
            {
                playerTutorialData.tutorialMatchThreeDoneKeys = new Dictionary<string, bool>();
            }

            // A new key is added and an existing key is overwritten by the indexer below, so
            // either way the key ends up holding done.
            if (!playerTutorialData.tutorialMatchThreeDoneKeys.ContainsKey(key)) 
            {
                playerTutorialData.tutorialMatchThreeDoneKeys.Add(key, done);
            }

            playerTutorialData.tutorialMatchThreeDoneKeys[key] = done;
            playerDataManager.SaveMatchThreeTutorialData();
        }
        #endregion Operation
    }
}
