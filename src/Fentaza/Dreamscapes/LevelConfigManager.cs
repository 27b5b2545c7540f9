using UnityEngine;

namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// Level texts by level id, from the levels that come with the game.
    /// </summary>
    public class LevelConfigManager
    {
        /// <summary>
        /// Null when there is no level of that id.
        /// </summary>
        public string LoadLevelContent(string levelId)
        {
            TextAsset level = Resources.Load<TextAsset>(LevelDataContainer.FOLDER + levelId);
            return level != null ? level.text : null;
        }
    }
}
