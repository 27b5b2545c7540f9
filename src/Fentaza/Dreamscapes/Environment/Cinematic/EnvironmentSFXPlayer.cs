namespace Fentaza.Dreamscapes.Environment.Cinematic
{
    /// <summary>
    /// Plays the home's sound effects by their AudioController item name.
    /// </summary>
    public class EnvironmentSFXPlayer
    {
        public static void PlayAudio(string audioName)
        {
            AudioController.Play(audioName);
        }
    }
}
