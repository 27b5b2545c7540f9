using Fentaza.Dreamscapes;
using Zenject;

/// <summary>
/// Scene installer of 03-Loading: binds the loading view and the tips for AsyncSceneLoader (its
/// LoadingScreenData comes from SceneLoaderWrapper, the bookkeeping from the project context).
/// </summary>
public class LoadingSceneInstaller : MonoInstaller<LoadingSceneInstaller>
{
    public LoadingViewController loadingViewController;
    public TipsSystem tipsSystem;

    public override void InstallBindings()
    {
        Container.BindInstance(loadingViewController);
        Container.BindInstance(tipsSystem);
    }
}
