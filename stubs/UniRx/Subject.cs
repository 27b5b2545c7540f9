// Stand-in for UniRx: Subject<T>, a hot source that relays OnNext/OnError/OnCompleted to its current observers.
using System;
using System.Collections.Generic;

namespace UniRx
{
    /// <summary>After completing or failing it tells each late subscriber so at once, as UniRx does.</summary>
    public class Subject<T> : IObserver<T>, IObservable<T>
    {
        readonly List<IObserver<T>> observers = new List<IObserver<T>>();
        bool stopped;
        Exception error;

        public void OnNext(T value)
        {
            if (stopped) return;
            foreach (IObserver<T> o in observers.ToArray()) o.OnNext(value);
        }

        /// <summary>
        /// A null exception is accepted here, and late subscribers then get OnCompleted; UniRx's
        /// Subject throws ArgumentNullException for a null exception instead.
        /// </summary>
        public void OnError(Exception exception)
        {
            if (stopped) return;
            stopped = true;
            error = exception;
            IObserver<T>[] current = observers.ToArray();
            observers.Clear();
            foreach (IObserver<T> o in current) o.OnError(exception);
        }

        public void OnCompleted()
        {
            if (stopped) return;
            stopped = true;
            IObserver<T>[] current = observers.ToArray();
            observers.Clear();
            foreach (IObserver<T> o in current) o.OnCompleted();
        }

        /// <summary>
        /// A null observer is added to the list here; UniRx's Subject throws ArgumentNullException
        /// for it.
        /// </summary>
        public IDisposable Subscribe(IObserver<T> observer)
        {
            if (stopped)
            {
                if (error != null) observer.OnError(error);
                else observer.OnCompleted();
                return Disposable.Empty;
            }
            observers.Add(observer);
            return new Subscription(this, observer);
        }

        sealed class Subscription : IDisposable
        {
            Subject<T> parent;
            readonly IObserver<T> observer;

            public Subscription(Subject<T> parent, IObserver<T> observer) { this.parent = parent; this.observer = observer; }

            public void Dispose()
            {
                parent?.observers.Remove(observer);
                parent = null;
            }
        }
    }
}
