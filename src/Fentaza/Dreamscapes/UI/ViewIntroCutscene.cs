using Slate;
using UnityEngine;
using Zenject;
using static Fentaza.Dreamscapes.GlobalSignal;

namespace Fentaza.Dreamscapes.UI
{
    /// <summary>
    /// The splash intro cutscene view, on the window of Splash_IntroCutscene. Play on the splash
    /// menu asks GameIniator to start (SplashPlayButtonClickedSignal); when IntroCutsceneBeginSignal
    /// comes the UI goes to the intro and its Slate cutscene plays, then FinishIntro tells that it
    /// ended, played through or skipped (IntroCutsceneFinishedSignal).
    /// </summary>
    public class ViewIntroCutscene : MonoBehaviour
    {
        [Inject] private UIEvent uiEvent;
        [Inject] private SplashPlayButtonClickedSignal splashPlayButtonClickedSignal;
        [Inject] private IntroCutsceneBeginSignal introCutsceneBeginSignal;
        [Inject] private IntroCutsceneFinishedSignal introCutsceneFinishedSignal;

        public Cutscene cutscene;

        private bool isPlaying;

        void OnEnable()
        {
            introCutsceneBeginSignal.Listen(PlayIntro);
        }

        void OnDisable()
        {
            introCutsceneBeginSignal.Unlisten(PlayIntro);
        }

        /// <summary>
        /// Wired to the Play button of the splash menu.
        /// </summary>
        public void OnPlayButtonClicked()
        {
            splashPlayButtonClickedSignal.Fire();
        }

        private void PlayIntro()
        {
            isPlaying = true;
            uiEvent.TriggerChangeActiveState(EnumButtonBehavior.GoToState, EnumState.Splash_IntroCutscene);
            cutscene.Play(() => FinishIntro(false));
        }

        /// <summary>
        /// Ends the intro once; a second call (or one with no intro playing) does nothing.
        /// </summary>
        public void FinishIntro(bool isSkipped)
        {
            if (!isPlaying) return;
            isPlaying = false;
            cutscene.Stop();
            introCutsceneFinishedSignal.Fire(isSkipped);
        }
    }
}
