using UnityEngine;

namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// The levels that come with the game, by number: Resources/Data/Hashed-Levels/{number}.
    /// </summary>
    public static class LevelDataContainer
    {
        public const string FOLDER = "Data/Hashed-Levels/";

        public static TextAsset GetLevelTextFromLevelNumber(int levelNumber)
        {
            return Resources.Load<TextAsset>(FOLDER + levelNumber);
        }
    }
}
