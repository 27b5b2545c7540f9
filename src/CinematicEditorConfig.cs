/*
 * Holds two public string constants and has no other state or behaviour.
 */
using UnityEngine;

public class CinematicEditorConfig
{
	public const string AudioSubCutsceneName = "AudioTrack";
	public const string GlobalParticleSubCutsceneName = "Global particle";

	public CinematicEditorConfig() : base()
	{
	}
}
