// Stand-in for UniRx: ObserveEveryValueChanged (polls a value each frame), TakeUntilDisable and ToYieldInstruction.
using System;
using System.Collections;
using System.Collections.Generic;
using UniRx.Triggers;
using UnityEngine;
using RxObservable = System.Reactive.Linq.Observable;

namespace UniRx
{
    public static class ObserveExtensions
    {
        /// <summary>
        /// Sends the selected value at once, then polls it in every later frame and sends it when it changed.
        /// Completes when the source is a Unity object that has been destroyed.
        /// </summary>
        public static IObservable<TProperty> ObserveEveryValueChanged<TSource, TProperty>(this TSource source, Func<TSource, TProperty> propertySelector)
            where TSource : class
        {
            return RxObservable.Create<TProperty>(observer =>
            {
                EqualityComparer<TProperty> comparer = EqualityComparer<TProperty>.Default;
                TProperty current = propertySelector(source);
                observer.OnNext(current);
                return MainThreadDispatcher.Instance.EveryFrame(() =>
                {
                    if (source is UnityEngine.Object unityObject && unityObject == null)
                    {
                        observer.OnCompleted();
                        return false;
                    }
                    TProperty next = propertySelector(source);
                    if (!comparer.Equals(current, next))
                    {
                        current = next;
                        observer.OnNext(next);
                    }
                    return true;
                });
            });
        }

        /// <summary>Completes the sequence when the target's GameObject is next disabled (or destroyed).</summary>
        public static IObservable<T> TakeUntilDisable<T>(this IObservable<T> source, Component target)
        {
            ObservableEnableTrigger trigger = target.GetComponent<ObservableEnableTrigger>();
            if (trigger == null) trigger = target.gameObject.AddComponent<ObservableEnableTrigger>();
            return RxObservable.TakeUntil(source, trigger.OnDisableAsObservable());
        }

        /// <summary>Subscribes now; a coroutine yielding it waits until the sequence ends (an error is rethrown there).</summary>
        public static ObservableYieldInstruction<T> ToYieldInstruction<T>(this IObservable<T> source)
        {
            return new ObservableYieldInstruction<T>(source);
        }
    }

    public sealed class ObservableYieldInstruction<T> : IEnumerator
    {
        bool done;
        Exception error;

        public ObservableYieldInstruction(IObservable<T> source)
        {
            source.Subscribe(_ => { }, ex => { error = ex; done = true; }, () => done = true);
        }

        public object Current { get { return null; } }

        public bool MoveNext()
        {
            if (!done) return true;
            if (error != null) System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(error).Throw();
            return false;
        }

        public void Reset() { throw new NotSupportedException(); }
    }
}
