using UnityEngine;

namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// A booster kind as the windows show it: its type and icon; the asset name is its name.
    /// </summary>
    [CreateAssetMenu(menuName = "Match 3/Booster Data")]
    public class BoosterData : ScriptableObject
    {
        public BoosterType boosterType;
        public Sprite boosterIcon;
    }
}
