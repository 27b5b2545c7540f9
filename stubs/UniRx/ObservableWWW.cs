// Stand-in for UniRx: ObservableWWW.GetWWW (a WWW request as a sequence), WWWErrorException and ScheduledNotifier (progress reports).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net;
using System.Text.RegularExpressions;
using UnityEngine;

namespace UniRx
{
    public static class ObservableWWW
    {
        /// <summary>
        /// Starts a WWW for the url at subscription, reports its progress each frame and sends it when done;
        /// a WWW that ends with an error fails with WWWErrorException.
        /// </summary>
        public static IObservable<WWW> GetWWW(string url, Dictionary<string, string> headers = null, IProgress<float> progress = null)
        {
            return Observable.FromCoroutine<WWW>(observer => Fetch(new WWW(url), observer, progress));
        }

        static IEnumerator Fetch(WWW www, IObserver<WWW> observer, IProgress<float> progress)
        {
            while (!www.isDone)
            {
                progress?.Report(www.progress);
                yield return null;
            }
            progress?.Report(www.progress);
            if (!string.IsNullOrEmpty(www.error))
            {
                observer.OnError(new WWWErrorException(www.error));
                yield break;
            }
            observer.OnNext(www);
            observer.OnCompleted();
        }
    }

    /// <summary>A failed WWW. The status comes from an error text that starts with an HTTP code ("404 Not Found"); with none there was no response.</summary>
    public class WWWErrorException : Exception
    {
        public string RawErrorMessage { get; private set; }
        public bool HasResponse { get; private set; }
        public HttpStatusCode StatusCode { get; private set; }

        public WWWErrorException(string rawErrorMessage) : base(rawErrorMessage)
        {
            RawErrorMessage = rawErrorMessage;
            Match code = Regex.Match(rawErrorMessage ?? "", @"^\s*(\d{3})\b");
            HasResponse = code.Success;
            if (code.Success) StatusCode = (HttpStatusCode)int.Parse(code.Groups[1].Value);
        }

        public override string ToString() { return RawErrorMessage; }
    }

    /// <summary>Progress reporter whose reports go to its subscribers at once.</summary>
    public class ScheduledNotifier<T> : IObservable<T>, IProgress<T>
    {
        readonly Subject<T> trigger = new Subject<T>();

        public void Report(T value) { trigger.OnNext(value); }

        public IDisposable Subscribe(IObserver<T> observer) { return trigger.Subscribe(observer); }
    }
}
