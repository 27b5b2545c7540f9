// Stand-in for UniRx: Observable's sources (Create, Return, Throw, WhenAll, Timer, EveryUpdate, FromCoroutine) and the operators the game chains.
// Operators without time are handed to System.Reactive; time and frames run on MainThreadDispatcher.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using RxObservable = System.Reactive.Linq.Observable;
using RxDisposable = System.Reactive.Disposables.Disposable;

namespace UniRx
{
    public static partial class Observable
    {
        // ------------------------------------------------------------ sources

        /// <summary>Runs subscribe at each subscription; an exception it throws reaches the observer as OnError.</summary>
        public static IObservable<T> Create<T>(Func<IObserver<T>, IDisposable> subscribe)
        {
            return RxObservable.Create(subscribe);
        }

        public static IObservable<T> Return<T>(T value) { return RxObservable.Return(value); }

        public static IObservable<Unit> ReturnUnit() { return RxObservable.Return(Unit.Default); }

        public static IObservable<T> Throw<T>(Exception error) { return RxObservable.Throw<T>(error); }

        /// <summary>Sends one Unit once every source has completed (at once when there are none); the first error ends it.</summary>
        public static IObservable<Unit> WhenAll(IEnumerable<IObservable<Unit>> sources)
        {
            return RxObservable.Create<Unit>(observer =>
            {
                IObservable<Unit>[] all = sources.ToArray();
                int remaining = all.Length;
                if (remaining == 0)
                {
                    observer.OnNext(Unit.Default);
                    observer.OnCompleted();
                    return RxDisposable.Empty;
                }
                var subscriptions = new System.Reactive.Disposables.CompositeDisposable();
                foreach (IObservable<Unit> source in all)
                {
                    subscriptions.Add(source.Subscribe(_ => { }, observer.OnError, () =>
                    {
                        if (--remaining > 0) return;
                        observer.OnNext(Unit.Default);
                        observer.OnCompleted();
                    }));
                }
                return subscriptions;
            });
        }

        /// <summary>Sends 0 after the due time in game time, then completes.</summary>
        public static IObservable<long> Timer(TimeSpan dueTime) { return Timer(dueTime, Scheduler.MainThread); }

        public static IObservable<long> Timer(TimeSpan dueTime, IScheduler scheduler)
        {
            return RxObservable.Create<long>(observer => scheduler.Schedule(dueTime, () =>
            {
                observer.OnNext(0L);
                observer.OnCompleted();
            }));
        }

        /// <summary>Sends 0, 1, 2... once per frame, starting with the frame after the subscription.</summary>
        public static IObservable<long> EveryUpdate()
        {
            return RxObservable.Create<long>(observer =>
            {
                long count = 0;
                return MainThreadDispatcher.Instance.EveryFrame(() =>
                {
                    observer.OnNext(count++);
                    return true;
                });
            });
        }

        /// <summary>Runs the coroutine on MainThreadDispatcher at each subscription; sends one Unit and completes when it ends.</summary>
        public static IObservable<Unit> FromCoroutine(Func<IEnumerator> coroutine)
        {
            return RxObservable.Create<Unit>(observer => StartCoroutine(coroutine(), observer, () =>
            {
                observer.OnNext(Unit.Default);
                observer.OnCompleted();
            }, null));
        }

        /// <summary>The coroutine sends its own notifications to the observer it is given.</summary>
        public static IObservable<T> FromCoroutine<T>(Func<IObserver<T>, IEnumerator> coroutine)
        {
            return RxObservable.Create<T>(observer => StartCoroutine(coroutine(observer), observer, null, null));
        }

        /// <summary>As above; the token is cancelled when the subscription is disposed.</summary>
        public static IObservable<Unit> FromCoroutine(Func<IObserver<Unit>, CancellationToken, IEnumerator> coroutine)
        {
            return RxObservable.Create<Unit>(observer =>
            {
                var cancellation = new CancellationTokenSource();
                return StartCoroutine(coroutine(observer, cancellation.Token), observer, null, cancellation);
            });
        }

        static IDisposable StartCoroutine<T>(IEnumerator routine, IObserver<T> observer, Action onEnd, CancellationTokenSource cancellation)
        {
            bool cancelled = false;
            MainThreadDispatcher dispatcher = MainThreadDispatcher.Instance;
            UnityEngine.Coroutine running = dispatcher.StartCoroutine(Run(routine, () => cancelled, observer, onEnd));
            return RxDisposable.Create(() =>
            {
                cancelled = true;
                cancellation?.Cancel();
                if (running != null && dispatcher != null) dispatcher.StopCoroutine(running);
            });
        }

        static IEnumerator Run<T>(IEnumerator routine, Func<bool> cancelled, IObserver<T> observer, Action onEnd)
        {
            while (!cancelled())
            {
                bool more;
                try { more = routine.MoveNext(); }
                catch (Exception ex)
                {
                    observer.OnError(ex);
                    yield break;
                }
                if (!more)
                {
                    onEnd?.Invoke();
                    yield break;
                }
                yield return routine.Current;
            }
        }

        // ------------------------------------------------------------ operators without time (System.Reactive)

        public static IObservable<T> Where<T>(this IObservable<T> source, Func<T, bool> predicate) { return RxObservable.Where(source, predicate); }

        public static IObservable<TResult> Select<T, TResult>(this IObservable<T> source, Func<T, TResult> selector) { return RxObservable.Select(source, selector); }

        public static IObservable<TResult> SelectMany<T, TResult>(this IObservable<T> source, IObservable<TResult> other)
        {
            return RxObservable.SelectMany(source, other);
        }

        public static IObservable<TResult> SelectMany<T, TCollection, TResult>(this IObservable<T> source,
            Func<T, IObservable<TCollection>> collectionSelector, Func<T, TCollection, TResult> resultSelector)
        {
            return RxObservable.SelectMany(source, collectionSelector, resultSelector);
        }

        public static IObservable<T> TakeWhile<T>(this IObservable<T> source, Func<T, bool> predicate) { return RxObservable.TakeWhile(source, predicate); }

        /// <summary>On an error of type TException, goes on with the sequence the handler returns.</summary>
        public static IObservable<T> Catch<T, TException>(this IObservable<T> source, Func<TException, IObservable<T>> errorHandler)
            where TException : Exception
        {
            return RxObservable.Catch(source, errorHandler);
        }

        /// <summary>Runs the action after the sequence ends in any way, or its subscription is disposed.</summary>
        public static IObservable<T> Finally<T>(this IObservable<T> source, Action finallyAction) { return RxObservable.Finally(source, finallyAction); }

        public static IObservable<T> AsObservable<T>(this IObservable<T> source) { return RxObservable.AsObservable(source); }

        // ------------------------------------------------------------ operators with time (main-thread scheduler)

        /// <summary>Sends each value and the completion after the due time in game time; an error goes on at once.</summary>
        public static IObservable<T> Delay<T>(this IObservable<T> source, TimeSpan dueTime)
        {
            IScheduler scheduler = Scheduler.MainThread;
            return RxObservable.Create<T>(observer =>
            {
                var timers = new System.Reactive.Disposables.CompositeDisposable();
                IDisposable subscription = source.Subscribe(
                    value => timers.Add(scheduler.Schedule(dueTime, () => observer.OnNext(value))),
                    error => { timers.Dispose(); observer.OnError(error); },
                    () => timers.Add(scheduler.Schedule(dueTime, observer.OnCompleted)));
                return new System.Reactive.Disposables.CompositeDisposable(subscription, timers);
            });
        }

        /// <summary>Fails with TimeoutException when no value or end comes within the due time (game time) of the subscription or the last value.</summary>
        public static IObservable<T> Timeout<T>(this IObservable<T> source, TimeSpan dueTime)
        {
            IScheduler scheduler = Scheduler.MainThread;
            return RxObservable.Create<T>(observer =>
            {
                bool done = false;
                var timer = new System.Reactive.Disposables.SerialDisposable();
                var subscription = new System.Reactive.Disposables.SingleAssignmentDisposable();
                Action arm = () => timer.Disposable = scheduler.Schedule(dueTime, () =>
                {
                    if (done) return;
                    done = true;
                    subscription.Dispose();
                    observer.OnError(new TimeoutException());
                });
                arm();
                subscription.Disposable = source.Subscribe(
                    value =>
                    {
                        if (done) return;
                        arm();
                        observer.OnNext(value);
                    },
                    error =>
                    {
                        if (done) return;
                        done = true;
                        timer.Dispose();
                        observer.OnError(error);
                    },
                    () =>
                    {
                        if (done) return;
                        done = true;
                        timer.Dispose();
                        observer.OnCompleted();
                    });
                return new System.Reactive.Disposables.CompositeDisposable(subscription, timer);
            });
        }
    }
}
