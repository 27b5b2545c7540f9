using Zenject;

namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// Installed last by GlobalDataInstaller, for the migration of saves from older versions of
    /// the game. No part of the game injects or names such a migration, so it binds nothing.
    /// </summary>
    public static class CloudDataMigrationInstaller
    {
        public static void Install(DiContainer Container)
        {
        }
    }
}
