using System.Collections.Generic;

namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// Per quest id: the decoration index the player chose and the indices already bought.
    /// </summary>
    public class PlayerDecorationData
    {
        public Dictionary<string, int> decorationIndex = new Dictionary<string, int>();
        public Dictionary<string, List<int>> purchasedDecoration = new Dictionary<string, List<int>>();
    }
}
