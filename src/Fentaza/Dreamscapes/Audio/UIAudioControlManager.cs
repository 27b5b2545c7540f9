/*
 * Plays interface sounds through the static AudioController API. Button-style calls turn a
 * ButtonSoundType into an audio item name using the inspector list, then play that item.
 * PlayUIClip instead plays a raw clip after registering it in the "UI" audio category. Each public
 * Play* method ends in one AudioController play call or does nothing.
 */
using Fentaza.Dreamscapes.Dynamics;
using UnityEngine;

namespace Fentaza.Dreamscapes.Audio
{
	public class UIAudioControlManager : MonoBehaviour
	{
		private AudioController audioController;
		private const string UI_CATEGORY_NAME = "UI";

		/// <summary>
		/// Lookup table from ButtonSoundType to audio item name. PlayClickButtonSound uses the
		/// first entry whose type matches.
		/// </summary>
		[Header("UI Sound")]
		[SerializeField]
		private System.Collections.Generic.List<UIAudioItemData> uiAudioItemDataList;

		[SerializeField]
		[AudioCategoryItemList(UI_CATEGORY_NAME)]
		private string audioItemPlayOnEffect;

		public void Init(AudioController audioController)
		{
			this.audioController = audioController;
		}

		/// <summary>
		/// Plays a UI sound.
		/// </summary>
		/// <param name="audioItemName">Audio item name.</param>
		private void PlayUISound(string audioItemName)
		{
			AudioController.Play(audioItemName);
		}

		/// <summary>
		/// Plays the click button sound.
		/// </summary>
		/// <param name="buttonSoundType">Button sound type.</param>
		public void PlayClickButtonSound(ButtonSoundType buttonSoundType)
		{
			// Find returns null when no entry matches, so an unmapped sound type plays nothing
			// rather than throwing.
			UIAudioItemData uiAudioItemData = uiAudioItemDataList.Find(x => x.buttonSoundType.Equals(buttonSoundType));
			if (uiAudioItemData != null)
			{
				PlayUISound(uiAudioItemData.audioItemUIName);
			}
		}

		/// <summary>
		/// Plays the click button sound.
		/// </summary>
		public void PlayClickButtonSound()
		{
			PlayClickButtonSound(ButtonSoundType.NORMAL_BUTTON);
		}

		public void PlayOpenMenuSound()
		{
			PlayClickButtonSound(ButtonSoundType.OPEN_WINDOW);
		}

		public void PlayCloseMenuSound()
		{
			PlayClickButtonSound(ButtonSoundType.CLOSE_BUTTON);
		}

		/// <summary>
		/// Toggles reuse the normal button sound; there is no separate toggle entry.
		/// </summary>
		public void PlayToggleButtonSound()
		{
			PlayClickButtonSound(ButtonSoundType.NORMAL_BUTTON);
		}

		public void PlayHammerButtonSound()
		{
			PlayClickButtonSound(ButtonSoundType.HAMMER_BUTTON);
		}

		public void PlayConfirmDecorationButtonSound()
		{
			PlayClickButtonSound(ButtonSoundType.CONFIRM_DECORATION_BUTTON);
		}

		public void PlayAudioPlayOnEffect()
		{
			PlayUISound(audioItemPlayOnEffect);
		}

		public void PlayUIClip(AudioClip audioClip)
		{
			AudioCategory uiCategory = AudioController.GetCategory(UI_CATEGORY_NAME);
			Debug.Log("Test UI CLip CLIP");
			PlayEffectForCategory(audioClip, uiCategory);
		}

		/// <summary>
		/// Makes sure the category has an item named after clip.name, then starts it only if it is
		/// not already playing, so a repeat call during playback is ignored. The match is by name
		/// only: a clip whose name equals an existing item plays that existing item instead.
		/// </summary>
		private void PlayEffectForCategory(AudioClip audioClip, AudioCategory category)
		{
			AudioItem[] audioItems = category.AudioItems;
			int totalItem = audioItems.Length;
			string audioName = audioClip.name;
			bool isAlreadyAdded = false;

			for (int i = 0; i < totalItem; i++)
			{
				if (audioItems[i].Name.Equals(audioName))
				{
					isAlreadyAdded = true;
					break;
				}
			}

			if (!isAlreadyAdded)
			{
				AudioController.AddToCategory(category, audioClip, audioName);
			}

			if (!AudioController.IsPlaying(audioName))
			{
				AudioController.Play(audioName);
			}
		}
	}
}
