/*
 * Looks up a level's text and parses it into a LevelGoalModel, either by 1-based level number or
 * directly by level ID. Number lookups use the book-keeping manifest when it has entries and fall
 * back to the bundled LevelDataContainer assets otherwise, and both paths return null when no text
 * is found.
 */
using Dreamscapes.Dialogue;
using System;
using System.Linq;
using Fentaza.Dreamscapes;
using Fentaza.Dreamscapes.UI;
using UnityEngine;
using UnityEngine.SceneManagement;
using Zenject;

public class LevelGoalModelLoader
{
    [Inject] BookKeepingLoadData bookKeepingLoadData;
    [Inject] LevelConfigManager levelConfigManager;
    
    int lastCachedLevelNumber;
    LevelGoalModel lastCachedGoalModel;

    public LevelGoalModel GetLevelFromLevelNumber(int levelNumber)
    {
        if (levelNumber == lastCachedLevelNumber && lastCachedGoalModel != null)
        {
            return lastCachedGoalModel;
        }

        LevelGoalModel levelModel = null;

        bool hasManifest = bookKeepingLoadData.levelDataManifestContainer != null && bookKeepingLoadData.levelDataManifestContainer.Count > 0;
        string data = string.Empty;
        string levelId = string.Empty;
        if (hasManifest)
        {
            // Level numbers start at 1, so level 1 reads manifest entry 0; with 10 entries, level
            // 11 fails this test and the method returns null.
            if (levelNumber - 1 < bookKeepingLoadData.levelDataManifestContainer.Count)
            {
                LevelDataManifestModel levelDataManifestModel = bookKeepingLoadData.levelDataManifestContainer[levelNumber - 1];
                levelId = levelDataManifestModel.levelID;
                data = levelConfigManager.LoadLevelContent(levelDataManifestModel.levelID);
            }                
        }
        else
        {
            TextAsset levelDataText = LevelDataContainer.GetLevelTextFromLevelNumber(levelNumber);
            if (levelDataText != null)
            {
                // Without a manifest, the asset's name serves as the level ID passed to the
                // parser.
                levelId = levelDataText.name;
                data = levelDataText.text;
            }
        }

        if (!string.IsNullOrEmpty(data))
        {
            levelModel = LevelGoalModelParser.ParseLevelGoalModel(levelId, data);
        }

        return levelModel;

    }

    public LevelGoalModel GetLevelFromLevelID(string levelID)
    {
        string content = levelConfigManager.LoadLevelContent(levelID);

        // Empty or missing content yields null instead of being parsed.
        if (string.IsNullOrEmpty(content))
        {
            return null;
        }

        return LevelGoalModelParser.ParseLevelGoalModel(levelID, content);
    }
}
