/*
 * Plays an audio clip through the shared sfx manager when the object starts and again each time it
 * is re-enabled, and can stop the clip on request; with no clip set, both play and stop do
 * nothing.
 */
using Fentaza.Dreamscapes.Audio;
using UnityEngine;

public class TileDecorationAudioEffectPlayer : MonoBehaviour
{
	public AudioClip audioClip;
	public bool loop = false;
	public bool playOnStart = true;
	public bool onlyPlayOne = true;

	private bool isInit;

	private void OnEnable()
	{
		// This is skipped on the first enable, which comes before Start. Later enables play the
		// clip even when playOnStart is false.
		if (isInit)
		{
			PlayAudio();
		}
	}

	// Use this for initialization
	private void Start()
	{
		if (!isInit)
		{
			isInit = true;
			if(playOnStart)
				PlayAudio();
		}
	}

	public void PlayAudio()
    {
        if (audioClip == null)
            return;
        AudioControlManager.Instance.sfxManager.PlayTileDecorationEffect(audioClip, onlyPlayOne, loop);
    }

    public void StopAudio()
    {
        if (audioClip == null)
            return;
        AudioControlManager.Instance.sfxManager.StopAudioClip(audioClip);
    }

}
