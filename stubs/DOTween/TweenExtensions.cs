// Stand-in for DOTween: the tween controls (Play, Kill, IsPlaying) and settings (SetEase, SetLoops, SetDelay, OnComplete) the game chains.
namespace DG.Tweening
{
    public static class TweenExtensions
    {
        /// <summary>Tweens play on their own; this resumes one that is not playing.</summary>
        public static T Play<T>(this T t) where T : Tween
        {
            if (t != null && !t.killed) t.playing = true;
            return t;
        }

        /// <summary>Stops the tween where it is, without OnComplete.</summary>
        public static void Kill(this Tween t)
        {
            if (t != null) t.killed = true;
        }

        public static bool IsPlaying(this Tween t)
        {
            return t != null && !t.killed && t.playing;
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        /// <summary>loops -1 repeats forever (and never completes).</summary>
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            t.loops = loops < 0 ? -1 : loops == 0 ? 1 : loops;
            t.loopType = loopType;
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.delay = delay;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }
    }
}
