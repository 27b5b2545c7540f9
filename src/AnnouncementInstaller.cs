/*
 * Zenject installer that declares the five announcement config-stream signals, then binds the
 * debugger, config util and service as single shared instances, each resolvable by its own type
 * and by its interfaces.
 */
using UnityEngine;
using Zenject;
using static InitialLoadSignal.AnnouncementSystemSignal;

public class AnnouncementInstaller : Installer<AnnouncementInstaller>
{
    public override void InstallBindings()
    {
        Container.DeclareSignal<ConfigStream_Start_Signal>();
        Container.DeclareSignal<ConfigStream_Progress_Signal>();
        Container.DeclareSignal<ConfigStream_Success_Signal>();
        Container.DeclareSignal<ConfigStream_Error_Signal>();
        Container.DeclareSignal<ConfigStream_End_Signal>();

        Container.BindInterfacesAndSelfTo<AnnouncementSystemDebugger>().AsSingle();
        Container.BindInterfacesAndSelfTo<AnnouncementConfigUtil>().AsSingle();
        Container.BindInterfacesAndSelfTo<AnnouncementService>().AsSingle();
    }
}
