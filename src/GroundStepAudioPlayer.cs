/*
 * Tags a ground area with its footstep sound item name.
 */
using System;
using UnityEngine;

public class GroundStepAudioPlayer : MonoBehaviour 
{
	[Fentaza.Dreamscapes.Audio.AudioCategoryItemList("Environment Footstep")]
	public string groundStepSound;
}
