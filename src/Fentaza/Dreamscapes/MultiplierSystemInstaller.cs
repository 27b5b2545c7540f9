using Zenject;

namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// Installed with the game settings, for the multipliers applied to config values. No part of
    /// the game injects or names a multiplier system, so it binds nothing.
    /// </summary>
    public static class MultiplierSystemInstaller
    {
        public static void Install(DiContainer Container)
        {
        }
    }
}
