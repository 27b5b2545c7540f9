/*
 * Binds LocalizationSystem as one shared instance and declares OnLocalizeSignal in whichever
 * container installs this.
 */
using Zenject;
using Fentaza.Dreamscapes;

public class LocalizationInstaller : Installer<LocalizationInstaller>
{
    public override void InstallBindings()
    {
        Container.BindInterfacesAndSelfTo<LocalizationSystem>().AsSingle();
        Container.DeclareSignal<OnLocalizeSignal>();
    }
}
