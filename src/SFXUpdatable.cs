/*
 * Plays an environment audio clip once, when the group-relative playTime falls between the
 * previous and current update times. The constructor takes groupStartTime before playTime, an
 * argument order unlike the particle updatable's.
 */
using UnityEngine;
using Fentaza.Dreamscapes.Environment.Cinematic;

public class SFXUpdatable : IUpdatable
{
    float playTime;
    string audioID;
    private float groupStartTime;
    /// <summary>
    /// Not assigned in the constructor, so it starts at the C# default of false.
    /// </summary>
    private bool isPlayed;

    public SFXUpdatable(string audioID, float groupStartTime, float playTime)
    {
        this.audioID = audioID;
        this.groupStartTime = groupStartTime;
        this.playTime = playTime;
    }

    public void Finish()
    {
    }

    public void Update(float currentTime, float previousTime)
    {
        if (isPlayed == false)
        {
            currentTime -= groupStartTime;
            previousTime -= groupStartTime;

            // With groupStartTime 3 and playTime 0.5, an update from 3.4 to 3.6 becomes 0.4 to 0.6
            // and plays the clip.
            if (playTime <= currentTime && playTime >= previousTime)
            {
                EnvironmentSFXPlayer.PlayAudio(audioID);
                isPlayed = true;
            }
        }
    }
}
