// Stand-in for UniRx: IScheduler and the main-thread schedulers (game time, or unscaled time) run by MainThreadDispatcher.
using System;

namespace UniRx
{
    public interface IScheduler
    {
        IDisposable Schedule(TimeSpan dueTime, Action action);
    }

    public static class Scheduler
    {
        /// <summary>Waits in game time (Time.time, which follows Time.timeScale); the default of Timer, Delay and Timeout.</summary>
        public static readonly IScheduler MainThread = new MainThreadScheduler(false);

        /// <summary>Waits in unscaled time, so a paused game (timeScale 0) still gets there.</summary>
        public static readonly IScheduler MainThreadIgnoreTimeScale = new MainThreadScheduler(true);

        sealed class MainThreadScheduler : IScheduler
        {
            readonly bool ignoreTimeScale;

            public MainThreadScheduler(bool ignoreTimeScale) { this.ignoreTimeScale = ignoreTimeScale; }

            public IDisposable Schedule(TimeSpan dueTime, Action action)
            {
                return MainThreadDispatcher.Instance.AddTimer(dueTime, ignoreTimeScale, action);
            }
        }
    }
}
