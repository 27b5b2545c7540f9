/*
 * Holds six boosters, each as a bought count, a granted count and an unlock flag, all starting at
 * zero or locked. PlayerDataManager finds these fields by name: its booster-type lookup gives the
 * bought-count name, and adding "system" in front with the first letter upper-cased gives the
 * granted count. Renaming a field therefore breaks that save path.
 */
namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// Per booster type: the count the player bought, the count the game granted (system) and the
    /// unlock flag. PlayerBoosterDataMutator reads and writes them.
    /// </summary>
    public class PlayerBoosterData
    {
        /// <summary>
        /// Shovel's three fields set the naming pattern: shovel, systemShovel, shovelUnlocked. The
        /// unlock flags reach disk only through whole-record saves.
        /// </summary>
        public ObscuredIntReactiveProperty shovel = new ObscuredIntReactiveProperty(0);
        public ObscuredIntReactiveProperty systemShovel = new ObscuredIntReactiveProperty(0);
        public ObscuredBoolReactiveProperty shovelUnlocked = new ObscuredBoolReactiveProperty(false);
        public ObscuredIntReactiveProperty shovelStripe = new ObscuredIntReactiveProperty(0);
        public ObscuredIntReactiveProperty systemShovelStripe = new ObscuredIntReactiveProperty(0);
        public ObscuredBoolReactiveProperty shovelStripeUnlocked = new ObscuredBoolReactiveProperty(false);
        public ObscuredIntReactiveProperty shovelArea = new ObscuredIntReactiveProperty(0);
        public ObscuredIntReactiveProperty systemShovelArea = new ObscuredIntReactiveProperty(0);
        public ObscuredBoolReactiveProperty shovelAreaUnlocked = new ObscuredBoolReactiveProperty(false);
        /// <summary>
        /// These last three types carry a booster prefix in their names. For example, the per-type
        /// save with RAINBOW and SYSTEM writes systemBoosterRainbow.
        /// </summary>
        public ObscuredIntReactiveProperty boosterStripeArea = new ObscuredIntReactiveProperty(0);
        public ObscuredIntReactiveProperty systemBoosterStripeArea = new ObscuredIntReactiveProperty(0);
        public ObscuredBoolReactiveProperty boosterStripeAreaUnlocked = new ObscuredBoolReactiveProperty(false);
        public ObscuredIntReactiveProperty boosterRainbow = new ObscuredIntReactiveProperty(0);
        public ObscuredIntReactiveProperty systemBoosterRainbow = new ObscuredIntReactiveProperty(0);
        public ObscuredBoolReactiveProperty boosterRainbowUnlocked = new ObscuredBoolReactiveProperty(false);
        public ObscuredIntReactiveProperty boosterDoubleFlying = new ObscuredIntReactiveProperty(0);
        public ObscuredIntReactiveProperty systemBoosterDoubleFlying = new ObscuredIntReactiveProperty(0);
        public ObscuredBoolReactiveProperty boosterDoubleFlyingUnlocked = new ObscuredBoolReactiveProperty(false);
    }
}
