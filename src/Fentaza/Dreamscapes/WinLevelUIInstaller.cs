using Zenject;

namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// Installs the win-level (gown event) UI parts in the UI framework's container. Its windows come
    /// from the UI hierarchy and its data from the project context, so it has nothing of its own to
    /// bind yet.
    /// </summary>
    public class WinLevelUIInstaller : Installer<WinLevelUIInstaller>
    {
        public override void InstallBindings()
        {
        }
    }
}
