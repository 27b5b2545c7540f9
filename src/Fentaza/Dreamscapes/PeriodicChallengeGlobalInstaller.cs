using Zenject;

namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// Binds the periodic challenge system for the whole app.
    /// </summary>
    public static class PeriodicChallengeGlobalInstaller
    {
        public static void Install(DiContainer Container)
        {
            Container.BindInterfacesAndSelfTo<PeriodicChallengeSystem>().AsSingle();
        }
    }
}
