// Stand-in for DOTween: Tween/Tweener (a value moved from its start to an end over frames), TweenCallback, Ease and LoopType.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>Linear, and OutQuad (DOTween's default ease).</summary>
    public enum Ease { Linear, OutQuad }

    public enum LoopType { Restart, Yoyo }

    /// <summary>
    /// Plays on its own from the next DOTween update (game time), after its delay. The start value is read when it
    /// starts. When all loops are done it calls OnComplete and is killed; a killed tween never completes. A tween whose
    /// Unity target was destroyed is killed silently.
    /// </summary>
    public abstract class Tween
    {
        internal float duration, delay, elapsed, delayElapsed;
        internal Ease ease = Ease.OutQuad;
        internal int loops = 1;
        internal LoopType loopType = LoopType.Restart;
        internal TweenCallback onComplete;
        internal bool playing = true, killed, started;
        internal UnityEngine.Object target;

        // Frame times are floats: sums of 1/60 s may fall a hair short of a whole duration.
        const float Epsilon = 1e-4f;

        internal abstract void Start();
        internal abstract void Apply(float position);

        /// <summary>Advances by dt seconds; returns false once the tween is finished or killed.</summary>
        internal bool Step(float dt)
        {
            if (killed) return false;
            if ((object)target != null && target == null)
            {
                killed = true;
                return false;
            }
            if (!playing) return true;
            if (delayElapsed < delay)
            {
                delayElapsed += dt;
                if (delayElapsed + Epsilon < delay) return true;
                dt = Math.Max(0f, delayElapsed - delay);
                delayElapsed = delay;
            }
            if (!started)
            {
                started = true;
                Start();
            }
            elapsed += dt;

            if (duration <= 0f || (loops >= 0 && elapsed + Epsilon >= duration * loops))
            {
                bool backAtStart = loopType == LoopType.Yoyo && loops > 1 && loops % 2 == 0;
                Apply(backAtStart ? 0f : 1f);
                killed = true;
                onComplete?.Invoke();
                return false;
            }

            int cycle = (int)(elapsed / duration);
            float t = (elapsed - cycle * duration) / duration;
            if (loopType == LoopType.Yoyo && cycle % 2 == 1) t = 1f - t;
            Apply(Evaluate(t));
            return true;
        }

        float Evaluate(float t)
        {
            switch (ease)
            {
                case Ease.Linear: return t;
                default: return 1f - (1f - t) * (1f - t);
            }
        }
    }

    public abstract class Tweener : Tween { }

    /// <summary>A Tweener over one value reached through a getter and a setter.</summary>
    internal sealed class ValueTweener<T> : Tweener
    {
        readonly Func<T> getter;
        readonly Action<T> setter;
        readonly T end;
        readonly Func<T, T, float, T> lerp;
        T start;

        public ValueTweener(UnityEngine.Object target, Func<T> getter, Action<T> setter, T end, float duration, Func<T, T, float, T> lerp)
        {
            this.target = target;
            this.getter = getter;
            this.setter = setter;
            this.end = end;
            this.duration = duration;
            this.lerp = lerp;
            DOTweenComponent.Instance.Add(this);
        }

        internal override void Start() { start = getter(); }

        internal override void Apply(float position) { setter(lerp(start, end, position)); }
    }
}
