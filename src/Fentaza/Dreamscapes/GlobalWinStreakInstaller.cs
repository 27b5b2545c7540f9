using Fentaza.Dreamscapes.UI;
using Zenject;

namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// Binds the win-streak reward system for the whole app.
    /// </summary>
    public class GlobalWinStreakInstaller : Installer<GlobalWinStreakInstaller>
    {
        public override void InstallBindings()
        {
            Container.BindInterfacesAndSelfTo<GlobalWinStreakRewardSystem>().AsSingle();
        }
    }
}
