using Zenject;
using static InitialLoadSignal.PatchSystemSignal;

/// <summary>
/// Declares the patch system's signals (start, progress, success, error and end of the level and asset download),
/// which the download windows listen to, and binds the level download.
/// </summary>
public static class PatchSystemInstaller
{
    public static void Install(DiContainer container)
    {
        container.DeclareSignal<ConfigStream_Start_Signal>();
        container.DeclareSignal<ConfigStream_Progress_Signal>();
        container.DeclareSignal<ConfigStream_Success_Signal>();
        container.DeclareSignal<ConfigStream_Error_Signal>();
        container.DeclareSignal<ConfigStream_End_Signal>();
        container.BindInterfacesAndSelfTo<LevelPatchDownloader>().AsSingle();
    }
}
