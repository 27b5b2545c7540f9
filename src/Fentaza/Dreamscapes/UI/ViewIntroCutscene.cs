using System.Collections;
using UnityEngine;
using Zenject;
using static Fentaza.Dreamscapes.GlobalSignal;

namespace Fentaza.Dreamscapes.UI
{
    /// <summary>
    /// The splash intro cutscene view, on the window of Splash_IntroCutscene. Play on the splash
    /// menu asks GameIniator to start (SplashPlayButtonClickedSignal); when IntroCutsceneBeginSignal
    /// comes the UI goes to the intro and it plays for introDuration seconds, then FinishIntro tells
    /// that it ended, played through or skipped (IntroCutsceneFinishedSignal).
    /// </summary>
    public class ViewIntroCutscene : MonoBehaviour
    {
        [Inject] private UIEvent uiEvent;
        [Inject] private SplashPlayButtonClickedSignal splashPlayButtonClickedSignal;
        [Inject] private IntroCutsceneBeginSignal introCutsceneBeginSignal;
        [Inject] private IntroCutsceneFinishedSignal introCutsceneFinishedSignal;

        public float introDuration = 3f;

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
            StartCoroutine(WaitIntroEnd());
        }

        private IEnumerator WaitIntroEnd()
        {
            yield return new WaitForSeconds(introDuration);
            FinishIntro(false);
        }

        /// <summary>
        /// Ends the intro once; a second call (or one with no intro playing) does nothing.
        /// </summary>
        public void FinishIntro(bool isSkipped)
        {
            if (!isPlaying) return;
            isPlaying = false;
            StopAllCoroutines();
            introCutsceneFinishedSignal.Fire(isSkipped);
        }
    }
}
