using UnityEngine;

namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// The pictures of the win-streak event, set in the inspector.
    /// </summary>
    [CreateAssetMenu(fileName = "Win Streak Asset Setting", menuName = "Dreamscapes/Win Streak Asset Setting")]
    public class WinStreakAssetSetting : ScriptableObject
    {
    }
}
