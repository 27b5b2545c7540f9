using Zenject;

namespace Fentaza.Dreamscapes
{
    public class PlayerLevelProgressSystem
    {
        [Inject] private PlayerStateData playerStateData;

        /// <summary>
        /// The level the player plays next, counted from 1.
        /// </summary>
        public int GetLevelValue()
        {
            return playerStateData.level.Value;
        }
    }
}
