using System;
using Fentaza.Dreamscapes.Dynamics;

namespace Fentaza.Dreamscapes.Audio
{
	/// <summary>
	/// One row of UIAudioControlManager's list: the audio item played for a kind of button sound.
	/// </summary>
	[Serializable]
	public class UIAudioItemData
	{
		public ButtonSoundType buttonSoundType;
		public string audioItemUIName;
	}
}
