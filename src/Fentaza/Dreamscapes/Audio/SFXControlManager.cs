using UnityEngine;

namespace Fentaza.Dreamscapes.Audio
{
	/// <summary>
	/// Plays sound effects given as clips (tile decorations, goal objects) through the "SFX" audio category.
	/// </summary>
	public class SFXControlManager : MonoBehaviour
	{
		private AudioController audioController;
		private const string SFX_CATEGORY_NAME = "SFX";

		public void Init(AudioController audioController)
		{
			this.audioController = audioController;
		}

		/// <summary>
		/// Adds the clip to the SFX category under its name the first time, then plays it, looping or once. With
		/// onlyPlayOne a clip that is still playing is not started again.
		/// </summary>
		public void PlayTileDecorationEffect(AudioClip audioClip, bool onlyPlayOne, bool loop)
		{
			string audioName = audioClip.name;
			AudioItem audioItem = AudioController.GetAudioItem(audioName);
			if (audioItem == null)
			{
				AudioController.AddToCategory(AudioController.GetCategory(SFX_CATEGORY_NAME), audioClip, audioName);
				audioItem = AudioController.GetAudioItem(audioName);
			}
			audioItem.Loop = loop;

			if (onlyPlayOne && AudioController.IsPlaying(audioName))
				return;
			AudioController.Play(audioName);
		}

		public void StopAudioClip(AudioClip audioClip)
		{
			AudioController.Stop(audioClip.name);
		}
	}
}
