/*
 * Runs a loading screen. On Start it shows a random tip, waits for the enter animation's
 * completion callback, then starts loading the scene named in the injected loading data. UniRx
 * SelectMany chains these steps, so each starts only after the previous one emits.
 */
using System;
using Fentaza.Dreamscapes;
using UniRx;
using UnityEngine;
using Zenject;

public class AsyncSceneLoader : MonoBehaviour
{
    [Inject] private ZenjectSceneLoader _sceneLoader;
    [Inject] private SceneLoaderWrapper.LoadingScreenData _loadingData;
    [Inject] private BookKeepingLoadData bookKeepingLoadData;
    [Inject] private BookKeepingMatchThreeLoadData bookKeepingMatchThreeLoadData;
    [Inject] private LoadingViewController loadingViewController;
    [Inject] private TipsSystem tipsSystem;

    public void Start()
    {
        var loadProcess = InitComponents()
            .SelectMany(init => PlayEnterAnimation(), (init, animation) => new {init, animation})
            .SelectMany(a => LoadScene(), (a, loadScene) => loadScene);

        loadProcess.Subscribe();
    }

    public void OnDisable()
    {
        // Reassigns only this component's field, so other holders of the injected instance keep
        // their values.
        _loadingData = new SceneLoaderWrapper.LoadingScreenData();
    }

    private IObservable<Unit> InitComponents()
    {
        var randomTips = tipsSystem.GetRandomTipsGO();
        loadingViewController.ChangeTips(randomTips);

        return Observable.ReturnUnit();
    }

    private IObservable<Unit> PlayEnterAnimation()
    {
        return Observable.Create<Unit>(obs =>
        {
            loadingViewController.PlayEnterAnimation(() =>
            {
                obs.OnNext(Unit.Default);
                obs.OnCompleted();
            });

            // Nothing is cancelled on dispose, and if the animation callback never runs, the scene
            // never loads.
            return Disposable.Empty;
        });
    }

    private IObservable<Unit> LoadScene()
    {
        // Only these names trigger a load. "Choose Level" and any other name fall through and load
        // nothing, yet the stream still completes.
        switch (_loadingData.sceneName)
        {
            case "04-Environment":
                SceneLoaderWrapper.LoadEnvironment(_sceneLoader, bookKeepingLoadData.lastGameState, loadingViewController);
                break;

            case "Choose Level":
                break;

            case "06-Periodic-Challenge-Menu":
            case "05-Match-Three":
            case "07-Match-Three-Event":
                SceneLoaderWrapper.LoadScene(_loadingData.sceneName, _sceneLoader);
                break;
        }

        return Observable.ReturnUnit();
    }
}
