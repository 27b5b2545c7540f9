namespace Fentaza.Dreamscapes.Audio
{
    /// <summary>
    /// Plays the sound of a bomb going off: the audio item "Explosion" and the bomb kind, in the SFX category.
    /// </summary>
    public class MatchPoolAudioControlSystem
    {
        public void PlayExplosiveAudio(ExplosiveType explosiveType)
        {
            AudioController.Play("Explosion " + explosiveType);
        }
    }
}
