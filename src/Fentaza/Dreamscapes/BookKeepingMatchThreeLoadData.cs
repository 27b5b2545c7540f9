namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// What the next match-three scene plays: the loadout chosen at home.
    /// </summary>
    public class BookKeepingMatchThreeLoadData
    {
        public LoadoutData currentLoadoutData;
        /// <summary>
        /// The periodic challenge being played, or null for the player's own levels.
        /// </summary>
        public string currentStateId;
    }
}
