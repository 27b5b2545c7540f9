using Zenject;

namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// Leaves the level for home through the loading screen; a level left before its end counts as lost.
    /// </summary>
    public class QuitSystem
    {
        [Inject] private GameController _gameController;
        [Inject] private LoseSystem _loseSystem;
        [Inject] private ZenjectSceneLoader _sceneLoader;

        public void QuitFromMatchThree()
        {
            if (_gameController.currentGameState != GameState.ON_WIN && _gameController.currentGameState != GameState.ON_LOSE)
            {
                _loseSystem.Quit();
            }
            SceneLoaderWrapper.LoadLoadingScreenToScene("04-Environment", _sceneLoader);
        }
    }
}
