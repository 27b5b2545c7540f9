/*
 * Registers the four ad services and systems with the Zenject container, each as one shared
 * instance bound to its own type and interfaces.
 */
using Fentaza.Dreamscapes;
using Zenject;

public class AdsInstaller : MonoInstaller<AdsInstaller>
{
    public override void InstallBindings()
    {
        Container.BindInterfacesAndSelfTo<AdsService>().AsSingle();
        Container.BindInterfacesAndSelfTo<InterstitialAdsService>().AsSingle();
        Container.BindInterfacesAndSelfTo<AdsGameplaySystem>().AsSingle();
        Container.BindInterfacesAndSelfTo<AdsMainMenuSystem>().AsSingle();
    }
}
