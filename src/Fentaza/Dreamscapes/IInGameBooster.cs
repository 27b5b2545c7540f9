using System;

namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// A booster used on a tile during play: Use starts its smash, and OnAnimationSmash is called when the smash lands
    /// on SmashedTile.
    /// </summary>
    public interface IInGameBooster
    {
        BoosterType Type { get; }

        Tile SmashedTile { get; }

        Action<bool> OnAnimationSmash { get; set; }

        void Use(Tile tile);
    }
}
