/*
 * Binds AssetLoader and ImageDownloader as shared singletons, reachable by their concrete type and
 * interfaces.
 */
using Zenject;

public class AssetLoaderInstaller : Installer<AssetLoaderInstaller>
{
    public override void InstallBindings()
    {
        Container.BindInterfacesAndSelfTo<AssetLoader>().AsSingle();
        Container.BindInterfacesAndSelfTo<ImageDownloader>().AsSingle();
    }
}
