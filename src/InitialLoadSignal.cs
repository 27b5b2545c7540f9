/*
 * Groups the Zenject signal types used during the initial load. Each nested system class declares
 * the same five signals, Start, Progress, Success, Error and End. Progress carries a
 * ProgressNotifier, Error carries an InitialLoadError, and the other three carry nothing. Because
 * the inner names repeat across groups, code refers to them through their outer class or through a
 * using static import of one group, as AnnouncementInstaller does.
 */
using Zenject;

public class InitialLoadSignal
{
    /// <summary>
    /// AnnouncementInstaller declares these five signals.
    /// </summary>
    public class AnnouncementSystemSignal
    {
        /// <summary>
        /// Each signal passes its own type as the first type argument, matching Zenject's
        /// Signal&lt;TDerived&gt; and Signal&lt;TDerived, TParam&gt; forms.
        /// </summary>
        public class ConfigStream_Start_Signal : Signal<ConfigStream_Start_Signal> { }
        public class ConfigStream_Progress_Signal : Signal<ConfigStream_Progress_Signal, ProgressNotifier> { }
        public class ConfigStream_Success_Signal : Signal<ConfigStream_Success_Signal> { }
        public class ConfigStream_Error_Signal : Signal<ConfigStream_Error_Signal, InitialLoadError> { }
        public class ConfigStream_End_Signal : Signal<ConfigStream_End_Signal> { }
    }

    /// <summary>
    /// Declares the same five signals as the other groups in a different order; declaration order
    /// does not affect the types.
    /// </summary>
    public class PatchSystemSignal
    {
        public class ConfigStream_Progress_Signal : Signal<ConfigStream_Progress_Signal, ProgressNotifier> { }
        public class ConfigStream_Error_Signal : Signal<ConfigStream_Error_Signal, InitialLoadError> { }
        public class ConfigStream_Start_Signal : Signal<ConfigStream_Start_Signal> { }
        public class ConfigStream_Success_Signal : Signal<ConfigStream_Success_Signal> { }
        public class ConfigStream_End_Signal : Signal<ConfigStream_End_Signal> { }
    }

    /// <summary>
    /// Top-level Progress and Error signals sit directly in InitialLoadSignal, outside any system
    /// group, and take the same parameters as the nested ones.
    /// </summary>
    public class Progress_Signal : Signal<Progress_Signal, ProgressNotifier> { }
    public class Error_Signal : Signal<Error_Signal, InitialLoadError> { }

    public class CloudSaveSystemSignal
    {
        public class ConfigStream_Start_Signal : Signal<ConfigStream_Start_Signal> { }
        public class ConfigStream_Progress_Signal : Signal<ConfigStream_Progress_Signal, ProgressNotifier> { }
        public class ConfigStream_Success_Signal : Signal<ConfigStream_Success_Signal> { }
        public class ConfigStream_Error_Signal : Signal<ConfigStream_Error_Signal, InitialLoadError> { }
        public class ConfigStream_End_Signal : Signal<ConfigStream_End_Signal> { }
    }

    public class CheckLoginSystemSignal
    {
        public class ConfigStream_Progress_Signal : Signal<ConfigStream_Progress_Signal, ProgressNotifier> { }
        public class ConfigStream_End_Signal : Signal<ConfigStream_End_Signal> { }
        public class ConfigStream_Success_Signal : Signal<ConfigStream_Success_Signal> { }
        public class ConfigStream_Error_Signal : Signal<ConfigStream_Error_Signal, InitialLoadError> { }
        public class ConfigStream_Start_Signal : Signal<ConfigStream_Start_Signal> { }
    }

    public class LoadPlayerDataSignal
    {
        public class ConfigStream_Start_Signal : Signal<ConfigStream_Start_Signal> { }
        public class ConfigStream_Progress_Signal : Signal<ConfigStream_Progress_Signal, ProgressNotifier> { }
        public class ConfigStream_Success_Signal : Signal<ConfigStream_Success_Signal> { }
        public class ConfigStream_Error_Signal : Signal<ConfigStream_Error_Signal, InitialLoadError> { }
        public class ConfigStream_End_Signal : Signal<ConfigStream_End_Signal> { }
    }

    /// <summary>
    /// Start, Success and End also exist at the top level and take no argument.
    /// </summary>
    public class Start_Signal : Signal<Start_Signal> { }
    public class Success_Signal : Signal<Success_Signal> { }
    public class End_Signal : Signal<End_Signal> { }

    public class AssetBundleSignal
    {
        public class ConfigStream_Start_Signal : Signal<ConfigStream_Start_Signal> { }
        public class ConfigStream_Progress_Signal : Signal<ConfigStream_Progress_Signal, ProgressNotifier> { }
        public class ConfigStream_Success_Signal : Signal<ConfigStream_Success_Signal> { }
        public class ConfigStream_Error_Signal : Signal<ConfigStream_Error_Signal, InitialLoadError> { }
        public class ConfigStream_End_Signal : Signal<ConfigStream_End_Signal> { }
    }
}
