using System;
using Zenject;
using static Fentaza.Dreamscapes.GlobalSignal;

namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// Drives the start of the game from the project context: Play on the splash begins the intro
    /// cutscene, and when the intro ends (played or skipped) the home scene loads through the
    /// loading screen.
    /// </summary>
    public class GameIniator : IInitializable, IDisposable
    {
        [Inject] private ZenjectSceneLoader sceneLoader;
        [Inject] private SplashPlayButtonClickedSignal splashPlayButtonClickedSignal;
        [Inject] private IntroCutsceneBeginSignal introCutsceneBeginSignal;
        [Inject] private IntroCutsceneFinishedSignal introCutsceneFinishedSignal;

        public void Initialize()
        {
            splashPlayButtonClickedSignal.Listen(OnSplashPlayButtonClicked);
            introCutsceneFinishedSignal.Listen(OnIntroCutsceneFinished);
        }

        public void Dispose()
        {
            splashPlayButtonClickedSignal.Unlisten(OnSplashPlayButtonClicked);
            introCutsceneFinishedSignal.Unlisten(OnIntroCutsceneFinished);
        }

        private void OnSplashPlayButtonClicked()
        {
            introCutsceneBeginSignal.Fire();
        }

        private void OnIntroCutsceneFinished(bool isSkipped)
        {
            SceneLoaderWrapper.LoadLoadingScreenToScene("04-Environment", sceneLoader);
        }
    }
}
