/*
 * Music and sound-effect switches, both on until a saved value replaces them.
 */
namespace Fentaza.Dreamscapes
{
    public class PlayerAudioSettingData
    {
        public ObscuredBoolReactiveProperty isMusicOn = new ObscuredBoolReactiveProperty(true);
        public ObscuredBoolReactiveProperty isSfxOn = new ObscuredBoolReactiveProperty(true);
    }
}
