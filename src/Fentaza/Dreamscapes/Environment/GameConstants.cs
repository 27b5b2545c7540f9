namespace Fentaza.Dreamscapes.Environment
{
    /// <summary>
    /// Constants shared by the home scene.
    /// </summary>
    public static class GameConstants
    {
        /// <summary>
        /// The characters of the home: Amelia is the player's, the others stand in the areas for the quests that name
        /// them (QuestModel.ActiveNpcs).
        /// </summary>
        public enum NpcId
        {
            Amelia,
            Gardener,
            Baker
        }
    }
}
