using Zenject;

/// <summary>
/// Declares the initial load's own signals (start, progress, success, error and end) in a context.
/// </summary>
public static class InitialLoadInstaller
{
    public static void InstallInitialLoadSignal(DiContainer container)
    {
        container.DeclareSignal<InitialLoadSignal.Start_Signal>();
        container.DeclareSignal<InitialLoadSignal.Progress_Signal>();
        container.DeclareSignal<InitialLoadSignal.Success_Signal>();
        container.DeclareSignal<InitialLoadSignal.Error_Signal>();
        container.DeclareSignal<InitialLoadSignal.End_Signal>();
    }
}
