using System;
using UniRx;
using UnityEngine;

/// <summary>
/// Loads assets for services: bundled ones from Resources, remote ones through a WWW request that
/// the returned handle cancels.
/// </summary>
public class AssetLoader
{
    public T[] LoadAllResources<T>(string path) where T : UnityEngine.Object
    {
        return Resources.LoadAll<T>(path);
    }

    public T LoadResources<T>(string path) where T : UnityEngine.Object
    {
        return Resources.Load<T>(path);
    }

    /// <summary>
    /// Downloads url, reporting progress; a request slower than timeoutSeconds fails as a timeout.
    /// onDone follows success or failure. Disposing the handle cancels the download.
    /// </summary>
    public IDisposable LoadResourceWWW(string url, int timeoutSeconds, Action<float> onProgress, Action<WWW> onSuccess, Action<WWWError> onError, Action onDone)
    {
        var progress = new ScheduledNotifier<float>();
        progress.Subscribe(onProgress);
        return ObservableWWW.GetWWW(url, null, progress)
            .Timeout(TimeSpan.FromSeconds(timeoutSeconds))
            .Finally(() => { if (onDone != null) onDone(); })
            .Subscribe(onSuccess, ex => onError(new WWWError(ex)));
    }
}
