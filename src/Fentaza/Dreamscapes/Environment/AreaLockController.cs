/*
 * Tracks which areas are unlocked. An unlocked area is marked revealed, its nodes are moved under
 * the scene's nodes container and the path tiles are rescanned; areas past the given index are
 * unrevealed. Initialize replays the saved progress without saving it, and progress is written
 * back only when save is true.
 */
using System.Linq;
using UnityEngine;
using Zenject;

namespace Fentaza.Dreamscapes.Environment
{
    public class AreaLockController
    {
        public int LastUnlockedAreaIndex { get; private set; }

        [Inject]
        private AreasManager areasManager;

        [Inject]
        private AreasManager.SceneSettings areasManagerSceneSettings;

        [Inject]
        private PathScanner _pathScan;

        [Inject]
        private PlayerStateData playerStateData;

        [Inject]
        private PlayerStateDataMutator playerStateDataMutator;

        private byte[] unlockedAreaData;

        /// <summary>
        /// Set already unlocked areas from the saved area progress.
        /// </summary>
        public void Initialize()
        {
            UnlockAreas((int) playerStateData.currentAreaProgress.Value, false);
        }

        /// <summary>
        /// Example: with 5 areas and maxIndex 2, areas 0 to 2 are unlocked without reveal or save,
        /// and areas 3 and 4 are unrevealed. The tile scan runs once per unlocked area, three times
        /// here.
        /// </summary>
        public void UnlockAreas(int maxIndex, bool save)
        {
            for (int i = 0; i < areasManager.Areas.Count; i++)
            {
                var area = areasManager.Areas[i];
                if (i <= maxIndex)
                {
                    UnlockArea(i, false, false);
                }
                else
                {
                    area.Unreveal();
                }
            }

            if (save)
            {
                playerStateDataMutator.SetAreaProgress(maxIndex);
            }
        }

        public void UnlockArea(int index, bool save, bool reveal)
        {
            // Indexes past the last area return early, so nothing is changed, rescanned or saved.
            if (index >= areasManager.Areas.Count)
            {
                return;
            }

            var area = areasManager.Areas[index];
            area.IsRevealed = true;
            if (reveal)
            {
                area.Reveal();
            }
            var nodes = area.GetNodes().ToArray();

            foreach (var node in nodes)
            {
                // worldPositionStays true keeps each node at its current world position while it
                // is reparented.
                node.SetParent(areasManagerSceneSettings.NodesContainer, true);
            }

            LastUnlockedAreaIndex = index;
            _pathScan.ScanTiles();

            if (save)
            {
                playerStateDataMutator.SetAreaProgress(index);
            }
        }
    }
}
