// Stand-in for the Audio Toolkit's AudioCategory and AudioItem: named sounds grouped in categories, set up in a scene's AudioController.
using System;
using UnityEngine;

/// <summary>A named group of audio items with a volume that the category fades move.</summary>
[Serializable]
public class AudioCategory
{
    public string Name;
    public AudioItem[] AudioItems = new AudioItem[0];
    public float Volume = 1f;

    [NonSerialized] float fadeTarget = 1f;
    [NonSerialized] float fadeRate;

    /// <summary>Moves the volume to the target over the given time (at once for no time).</summary>
    internal void Fade(float target, float time)
    {
        fadeTarget = target;
        if (time > 0f) fadeRate = Math.Abs(target - Volume) / time;
        else Volume = target;
    }

    internal void Advance(float deltaTime)
    {
        float step = fadeRate * deltaTime;
        if (Volume < fadeTarget) Volume = Math.Min(fadeTarget, Volume + step);
        else if (Volume > fadeTarget) Volume = Math.Max(fadeTarget, Volume - step);
    }
}

/// <summary>A sound played by name: its clip (its length is how long it plays) and whether it loops.</summary>
[Serializable]
public class AudioItem
{
    public string Name;
    public AudioClip Clip;
    public bool Loop;
}
