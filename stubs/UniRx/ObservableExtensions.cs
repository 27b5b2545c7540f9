// Stand-in for UniRx: the Subscribe overloads taking actions (a missing onError rethrows the error, as UniRx does).
using System;
using System.Runtime.ExceptionServices;

namespace UniRx
{
    public static class ObservableExtensions
    {
        static readonly Action<Exception> Throw = ex => ExceptionDispatchInfo.Capture(ex).Throw();

        public static IDisposable Subscribe<T>(this IObservable<T> source)
        {
            return source.Subscribe(new ActionObserver<T>(null, Throw, null));
        }

        public static IDisposable Subscribe<T>(this IObservable<T> source, Action<T> onNext)
        {
            return source.Subscribe(new ActionObserver<T>(onNext, Throw, null));
        }

        public static IDisposable Subscribe<T>(this IObservable<T> source, Action<T> onNext, Action<Exception> onError)
        {
            return source.Subscribe(new ActionObserver<T>(onNext, onError, null));
        }

        public static IDisposable Subscribe<T>(this IObservable<T> source, Action<T> onNext, Action onCompleted)
        {
            return source.Subscribe(new ActionObserver<T>(onNext, Throw, onCompleted));
        }

        public static IDisposable Subscribe<T>(this IObservable<T> source, Action<T> onNext, Action<Exception> onError, Action onCompleted)
        {
            return source.Subscribe(new ActionObserver<T>(onNext, onError, onCompleted));
        }

        /// <summary>Calls the actions until the first OnError or OnCompleted, then ignores the rest.</summary>
        sealed class ActionObserver<T> : IObserver<T>
        {
            readonly Action<T> onNext;
            readonly Action<Exception> onError;
            readonly Action onCompleted;
            /// <summary>
            /// This is a plain flag where UniRx uses an interlocked stop flag, so an OnError and an
            /// OnCompleted that arrive on two threads at once could both run their actions.
            /// </summary>
            bool stopped;

            public ActionObserver(Action<T> onNext, Action<Exception> onError, Action onCompleted)
            {
                this.onNext = onNext;
                this.onError = onError;
                this.onCompleted = onCompleted;
            }

            public void OnNext(T value)
            {
                if (!stopped) onNext?.Invoke(value);
            }

            public void OnError(Exception error)
            {
                if (stopped) return;
                stopped = true;
                onError(error);
            }

            public void OnCompleted()
            {
                if (stopped) return;
                stopped = true;
                onCompleted?.Invoke();
            }
        }
    }
}
