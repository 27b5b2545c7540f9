using Fentaza.Dreamscapes.UI;
using Zenject;

namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// Binds the win-level (gown event) reward system and the gown event state the home screen
    /// reads, for the whole app.
    /// </summary>
    public class GlobalWinLevelRewardInstaller : Installer<GlobalWinLevelRewardInstaller>
    {
        public override void InstallBindings()
        {
            Container.BindInterfacesAndSelfTo<GlobalWinLevelRewardSystem>().AsSingle();
            Container.BindInterfacesAndSelfTo<BookKeepingUIWinLevelData>().AsSingle();
        }
    }
}
