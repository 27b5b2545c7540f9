/*
 * Sets the music switch on the shared audio settings; this code writes nothing to disk.
 */
using Zenject;

namespace Fentaza.Dreamscapes
{
    public class PlayerAudioSettingDataMutator
    {
        [Inject] private PlayerAudioSettingData playerAudioSettingData;

        public void SetMusicOn(bool isOn)
        {
            playerAudioSettingData.isMusicOn.Value = isOn;
        }
    }
}
