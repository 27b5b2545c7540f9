using System;
using UniRx;

namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// A shovel: its smash lands on the tile smashDuration seconds after use. The plain shovel clears the tile; the stripe
    /// and area shovels first turn it into the bomb of that index among the scene's bomb kinds, which the smash sets off.
    /// </summary>
    public class InGameBooster : IInGameBooster
    {
        private readonly int explosiveIndex;
        private readonly float smashDuration;

        public InGameBooster(BoosterType type, int explosiveIndex = -1, float smashDuration = 0.5f)
        {
            Type = type;
            this.explosiveIndex = explosiveIndex;
            this.smashDuration = smashDuration;
        }

        public BoosterType Type { get; private set; }

        public Tile SmashedTile { get; private set; }

        public Action<bool> OnAnimationSmash { get; set; }

        public void Use(Tile tile)
        {
            if (explosiveIndex >= 0 && !tile.HasDecoration())
            {
                tile.DespawnTileOnly();
                tile = tile.TurnToExplosiveIndex(explosiveIndex);
            }
            SmashedTile = tile;
            Observable.Timer(TimeSpan.FromSeconds(smashDuration)).Subscribe(_ => OnAnimationSmash(true));
        }
    }
}
