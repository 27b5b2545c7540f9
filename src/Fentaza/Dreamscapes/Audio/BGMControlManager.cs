/*
 * Chooses and fades background music and ambient cues for game states, driven by the stored music
 * on/off setting. Init applies that setting to the mixer, starts the opening track and hooks scene
 * events; after that, each scene load resets the mixer snapshot and picks a track by scene name,
 * while game code calls the public Transition and Play methods for match, win, lose and
 * environment moments. Music goes through PlayMusic, which skips a track already playing and fades
 * the BGM category in; ambient cues go through PlayAmbient, which by default fades BGM out first.
 */
using System;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using Fentaza.Dreamscapes.Audio;
using Zenject;

namespace Fentaza.Dreamscapes.Audio
{
    public class BGMControlManager : MonoBehaviour
    {
		/// <summary>
		/// Filled by Zenject injection; audioController is set only by Init, so fades need Init to
		/// have run first.
		/// </summary>
		[Inject] private PlayerLevelProgressSystem playerLevelProgressSystem;
		[Inject] private PlayerAudioSettingData playerAudioSettingData;
		[Inject] private PlayerAudioSettingDataMutator playerAudioSettingDataMutator;
		private AudioController audioController;

        [Header("BGM Status Audio Mixer")]
        public AudioMixer gameAudioMixer;
        /// <summary>
        /// Written to the mixer parameter named by musicString while music is on.
        /// </summary>
        public float musicAudioMixerOnVolume;

        [Header("Snapshots")]
        public AudioMixerSnapshot defaultSnapshot;
        public AudioMixerSnapshot resultWinSnapshot;

        [AudioCategoryItemList("Music")]
        public string firstTimePlayAudioItemName;
        [AudioCategoryItemList("Music")]
        public string initialAudioItemName;

        [AudioCategoryItemList("Music")]
        [Header("BGM Decoration")]
        public string splashAudioItemName;
        [AudioCategoryItemList("Music")]
        public string decorationAudioItemName;

        [AudioCategoryItemList("Music")]
        [Header("BGM Match Three")]
        public string matchThreeAudioItemName;
        [AudioCategoryItemList("Music")]
        public string jingleMatchThreeAudioItemName;

        [Header("BGM Sugar Rush")]
        [AudioCategoryItemList("Music")]
        public string sugarRushAudioItemName;
        [AudioCategoryItemList("Music")]
        public string jingleSugarRushAudioItemName;

        [Header("BGM Win Lose")]
        [AudioCategoryItemList("Music")]
        public string winFanfareAudioItemName;
        [AudioCategoryItemList("Ambient")]
        public string loseContinueAudioItemName;
        [AudioCategoryItemList("Music")]
        public string loseRetryAudioItemName;
        [AudioCategoryItemList("Music")]
        public string quitAudioItemName;

        [Header("BGM Environment Complete")]
        [AudioCategoryItemList("Ambient")]
        public string dayCompletedAudioItemName;
        [AudioCategoryItemList("Ambient")]
        public string areaRestoredAudioItemName;
        [AudioCategoryItemList("Ambient")]
        public string newDayAudioItemName;
        
		public string musicString = "Music Volume";
        /// <summary>
        /// Written to the same parameter while music is off.
        /// </summary>
        public float musicAudioMixerOffVolume = -80f;		

		public bool IsMusicOn
		{
			// Falls back to true when no settings data was injected, so fades still run.
			get {
				if (playerAudioSettingData != null)
					return playerAudioSettingData.isMusicOn.Value;

				Debug.LogError("Missing BGM Control Manager");
				return true;
			}
		}

        public void Init(AudioController audioController)
        {
			this.audioController = audioController;
			// Pushes the stored setting into the mixer before the first track starts, and writes
			// it back through the mutator.
			SetMusic(IsMusicOn);

            //play initial audio //first time player play
            if (playerLevelProgressSystem.GetLevelValue() == 1)
                AudioController.PlayMusic(firstTimePlayAudioItemName);
            else
                AudioController.PlayMusic(initialAudioItemName);

            //subscribe
            SceneManager.sceneLoaded += OnSceneLoaded;
            // SceneManager events are static, so OnDestroy must remove these handlers.
            SceneManager.sceneUnloaded += OnSceneUnloaded;
        }

        //unsubscribe
        void OnDestroy()
        {
            SceneManager.sceneLoaded -= OnSceneLoaded;
            SceneManager.sceneUnloaded -= OnSceneUnloaded;
        }

        void OnSceneLoaded(Scene scene, LoadSceneMode loadSceneMode)
        {
            // Every load first returns the mixer to the default snapshot, undoing the win
            // snapshot.
            if (defaultSnapshot != null)
                defaultSnapshot.TransitionTo(0.1f);

            // Three menu scenes share the decoration track; match-three scenes open with the
            // jingle, and any other scene keeps whatever is playing.
            if (scene.name.Equals("04-Environment"))
                TransitionToDecoration();
            else if (scene.name.Equals("06-Periodic-Challenge-Menu"))
                TransitionToDecoration();
            else if (scene.name.Equals("Choose Level"))
                TransitionToDecoration();
            else if (SceneLoaderWrapper.IsMatchThreeScene(scene.name))
                PlayJingleMatchThreeAudio();
        }

        void OnSceneUnloaded(Scene scene)
        {
            if (scene.name.Equals("04-Environment"))
            {
            }
            else if (SceneLoaderWrapper.IsMatchThreeScene(scene.name))
            {
            }
        }

        public void SetMusic(bool isOn)
        {
            // Saves the choice first, then sets the mixer volume for on or off.
            if (playerAudioSettingDataMutator != null)
                playerAudioSettingDataMutator.SetMusicOn(isOn);

            if (isOn)
                gameAudioMixer.SetFloat(musicString, musicAudioMixerOnVolume);
            else
                gameAudioMixer.SetFloat(musicString, musicAudioMixerOffVolume);
        }

        private void PlayMusic(string musicItemID)
        {
            // Skipping a track that is already playing keeps it from restarting when the same
            // state is entered again.
            if (!AudioController.IsPlaying(musicItemID))
            {
                AudioController.PlayMusic(musicItemID);
                FadeInBGM();
            }
        }

        private void PlayAmbient(string musicItemID, bool fadeOutBGM = true)
        {
            // Ambient cues replace the music unless the caller passes false, as PlayNewDayAudio
            // does.
            if (fadeOutBGM)
                FadeOutCategory("BGM");

            AudioController.Play(musicItemID);
        }

        void FadeOutCategory(string categoryName)
        {
            // No fade is started while music is off, since the mixer is already at the off volume.
            if (IsMusicOn == true)
				AudioController.FadeOutCategory(categoryName, audioController.musicCrossFadeTime);
        }

        void FadeInCategory(string categoryName)
        {
            if (IsMusicOn == true)
				AudioController.FadeInCategory(categoryName, audioController.musicCrossFadeTime);
        }

        public void FadeInBGM()
        {
            FadeInCategory("BGM");
        }

        public void TransitionToDecoration()
        {
            // While the splash track plays, the decoration track is held back.
            if (!AudioController.IsPlaying(splashAudioItemName))
                PlayMusic(decorationAudioItemName);
        }

        public void PlayJingleMatchThreeAudio()
        {
            PlayMusic(jingleMatchThreeAudioItemName);
        }

        public void TransitionToMatchThree()
        {
            PlayMusic(matchThreeAudioItemName);
        }

        public void ReplayMatchThree()
        {
            // Brings the BGM category back without restarting its track.
            FadeInBGM();
        }

        public void PlayJingleSugarRushAudio()
        {
            PlayMusic(jingleSugarRushAudioItemName);
        }

        public void TransitionToSugarRush()
        {
            PlayMusic(sugarRushAudioItemName);
        }

        public void TransitionToWin()
        {
            // The win snapshot lasts until the next scene load restores the default one.
            if (resultWinSnapshot != null)
                resultWinSnapshot.TransitionTo(0.1f);
            PlayMusic(winFanfareAudioItemName);
        }

        public void TransitionToLoseContinue()
        {
            PlayAmbient(loseContinueAudioItemName);
        }

        public void TransitionToLoseRetry()
        {
            PlayMusic(loseRetryAudioItemName);
        }

        public void PlayQuitAudio()
        {
        }

        public void PlayNewDayAudio()
        {
            // Passes false so the new-day cue plays over the current music.
            PlayAmbient(newDayAudioItemName, false);
        }

        public void PlayDayCompletedAudio()
        {
            PlayAmbient(dayCompletedAudioItemName);
        }

        public void PlayAreaRestoredAudio()
        {
            PlayAmbient(areaRestoredAudioItemName);
        }
    }
}
