/*
 * Plays a ground footstep sound while a character walks. Walk begin and end events from
 * ICharacterWalk switch this trigger collider on and off; entering a ground area carrying
 * GroundStepAudioPlayer starts that area's sound, replacing any other, and leaving it or stopping
 * the walk stops it.
 */
using UnityEngine;
using UnityEngine.Events;

using Fentaza.Dreamscapes.Audio;

public class FootStepAudioTrigger : MonoBehaviour {

	ICharacterWalk characterWalk;
	Collider2D collider2D;
	Camera mainCamera;

	/// <summary>
	/// Empty means no footstep sound is playing.
	/// </summary>
	string currentGroundStep = string.Empty;
	float soundDistance = 10;
	public float fadeOutLength = 0.1f;

	void Awake()
	{
		collider2D = GetComponent<Collider2D>();

		characterWalk = GetComponent<ICharacterWalk>();
		if (characterWalk == null)
			characterWalk = GetComponentInParent<ICharacterWalk>();

		// With no walker on this object or a parent, the component disables itself.
		if (characterWalk == null)
			enabled = false;
	}

	void OnEnable()
	{
		if (characterWalk == null)
			return;

		characterWalk.OnWalkBegin.AddListener(BeginWalk);
		characterWalk.OnWalkEnd.AddListener(StopWalk);
	}

	void Start()
	{
		// The trigger stays off until a walk begins.
		collider2D.enabled = false;

		mainCamera = Camera.main;
	}

	void OnDisable()
	{
		if (characterWalk == null)
			return;

		characterWalk.OnWalkBegin.RemoveListener(BeginWalk);
		characterWalk.OnWalkEnd.RemoveListener(StopWalk);
	}

	void OnTriggerEnter2D(Collider2D col)
	{
		GroundStepAudioPlayer groundStepAudioPlayer = col.GetComponentInParent<GroundStepAudioPlayer>();

		// Entering another area with the same sound keeps the current one running.
		if (groundStepAudioPlayer != null && !currentGroundStep.Equals(groundStepAudioPlayer.groundStepSound))
		{
			StopCurrentAudio();

			currentGroundStep = groundStepAudioPlayer.groundStepSound;
			Vector3 soundPos = transform.position;
			// Places the sound 10 units in front of the camera on z for positional playback.
			if (mainCamera != null)
				soundPos.z = mainCamera.transform.position.z + soundDistance;
			AudioController.Play(currentGroundStep, soundPos);
		}
			
	}

	void OnTriggerExit2D(Collider2D col)
	{
		GroundStepAudioPlayer groundStepAudioPlayer = col.GetComponentInParent<GroundStepAudioPlayer>();
		// Only an area whose sound matches the current one stops it.
		if (groundStepAudioPlayer != null && currentGroundStep.Equals(groundStepAudioPlayer.groundStepSound))
			StopCurrentAudio();
	}

	public void BeginWalk()
	{
		collider2D.enabled = true;
	}

	public void StopWalk()
	{
		collider2D.enabled = false;

		StopCurrentAudio();

		// Cleared so the next walk restarts even the same surface sound.
		currentGroundStep = string.Empty;
	}
	void StopCurrentAudio()
	{
		if (currentGroundStep != string.Empty && AudioController.GetAudioItem(currentGroundStep) != null)
			AudioController.Stop(currentGroundStep,fadeOutLength);
	}
}
