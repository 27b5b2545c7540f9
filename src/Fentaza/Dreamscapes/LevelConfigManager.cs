using System.IO;
using UnityEngine;

namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// Level texts by level id: a downloaded level (LevelPatchDownloader) before one that comes with the game.
    /// </summary>
    public class LevelConfigManager
    {
        /// <summary>
        /// Null when there is no level of that id.
        /// </summary>
        public string LoadLevelContent(string levelId)
        {
            string downloaded = Path.Combine(LevelPatchDownloader.LevelFolder, levelId + ".json");
            if (File.Exists(downloaded))
            {
                return File.ReadAllText(downloaded);
            }
            TextAsset level = Resources.Load<TextAsset>(LevelDataContainer.FOLDER + levelId);
            return level != null ? level.text : null;
        }
    }
}
