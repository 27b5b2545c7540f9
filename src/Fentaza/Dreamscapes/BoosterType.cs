/*
 * The booster kinds; NONE means no booster is picked.
 */
namespace Fentaza.Dreamscapes
{
    public enum BoosterType
    {
        NONE,
        SHOVEL,
        SHOVEL_STRIPE,
        SHOVEL_AREA,
        STRIPE_AREA,
        RAINBOW,
        DOUBLE_FLYING,
        EXTRA_MOVES
    }
}
