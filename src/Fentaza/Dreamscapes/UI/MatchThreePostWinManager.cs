using UnityEngine;
using Zenject;

namespace Fentaza.Dreamscapes.UI
{
    /// <summary>
    /// After a level ends (result or lose screen): goes back home through the loading screen.
    /// </summary>
    public class MatchThreePostWinManager : MonoBehaviour
    {
        [Inject] private ZenjectSceneLoader sceneLoader;

        public void BackToEnvironmentAfterWin()
        {
            SceneLoaderWrapper.LoadLoadingScreenToScene("04-Environment", sceneLoader);
        }
    }
}
