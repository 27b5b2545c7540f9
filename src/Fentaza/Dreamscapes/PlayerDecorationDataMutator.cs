/*
 * Keeps per-quest decoration choices and purchases in the shared PlayerDecorationData
 * dictionaries. It changes memory only and writes nothing to disk itself.
 */
using System.Collections.Generic;
using Zenject;

namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// Reads and writes PlayerDecorationData: the chosen decoration of a quest (-1 while none is
    /// chosen) and the decorations bought for it.
    /// </summary>
    public class PlayerDecorationDataMutator
    {
        [Inject] private PlayerDecorationData playerDecorationData;

        public int GetDecorationIndex(string questId)
        {
            return playerDecorationData.decorationIndex.TryGetValue(questId, out int index) ? index : -1;
        }

        public void SaveDecorationIndex(string questId, int index)
        {
            // Overwrites any earlier choice; the index is not checked against purchases.
            playerDecorationData.decorationIndex[questId] = index;
        }

        public bool IsDecorationPurchased(string questId, int index)
        {
            // A quest with no list reads false, and no list is created.
            return playerDecorationData.purchasedDecoration.TryGetValue(questId, out List<int> bought) && bought.Contains(index);
        }

        public void PurchaseDecoration(string questId, int index)
        {
            // The list is created on the first purchase for a quest, and an index is added only
            // once: buying 2 twice leaves [2].
            if (!playerDecorationData.purchasedDecoration.TryGetValue(questId, out List<int> bought))
            {
                playerDecorationData.purchasedDecoration[questId] = bought = new List<int>();
            }
            if (!bought.Contains(index))
            {
                bought.Add(index);
            }
        }
    }
}
