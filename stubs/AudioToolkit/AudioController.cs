// Stand-in for the Audio Toolkit's AudioController: sounds and music played by item name, categories and their fades; nothing is heard.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The scene's sound player. Its categories hold the audio items; the static calls work on the controller in the scene.
/// A played item is playing until its clip's length has passed in unscaled time (until stopped, when it loops); Stop
/// ends it after the fade-out time. One music item plays at a time: PlayMusic ends the last one after the music
/// cross-fade time. Category fades move the category's volume over frames.
/// </summary>
public class AudioController : MonoBehaviour
{
    public float musicCrossFadeTime;
    public AudioCategory[] AudioCategories = new AudioCategory[0];

    class PlayingItem
    {
        public string name;
        public float end;
    }

    static AudioController current;
    readonly List<PlayingItem> playing = new List<PlayingItem>();
    PlayingItem music;

    static AudioController Current
    {
        get
        {
            if (current == null) current = FindObjectOfType<AudioController>();
            if (current == null) Debug.LogWarning("AudioController: none in the scene");
            return current;
        }
    }

    void Update()
    {
        foreach (AudioCategory category in AudioCategories) category.Advance(Time.unscaledDeltaTime);
        playing.RemoveAll(item => item.end <= Time.unscaledTime);
    }

    public static void Play(string audioID)
    {
        Current?.Begin(audioID);
    }

    /// <summary>Plays the item at a point in the world (the point is not modelled).</summary>
    public static void Play(string audioID, Vector3 worldPosition)
    {
        Current?.Begin(audioID);
    }

    /// <summary>Plays the item as the music, ending the last music after the cross-fade time.</summary>
    public static void PlayMusic(string audioID)
    {
        AudioController controller = Current;
        PlayingItem next = controller?.Begin(audioID);
        if (next == null) return;
        if (controller.music != null) EndAfter(controller.music, controller.musicCrossFadeTime);
        controller.music = next;
    }

    public static void Stop(string audioID, float fadeOut = 0f)
    {
        AudioController controller = Current;
        if (controller == null) return;
        foreach (PlayingItem item in controller.playing)
            if (item.name == audioID) EndAfter(item, fadeOut);
    }

    public static bool IsPlaying(string audioID)
    {
        AudioController controller = Current;
        return controller != null && controller.playing.Exists(item => item.name == audioID && item.end > Time.unscaledTime);
    }

    /// <summary>The item of that name in any category, or null.</summary>
    public static AudioItem GetAudioItem(string audioID)
    {
        return Current?.FindItem(audioID);
    }

    public static AudioCategory GetCategory(string name)
    {
        AudioController controller = Current;
        return controller == null ? null : Array.Find(controller.AudioCategories, category => category.Name == name);
    }

    /// <summary>Adds an item playing the clip under the given name to the category.</summary>
    public static void AddToCategory(AudioCategory category, AudioClip audioClip, string audioID)
    {
        AudioItem[] items = category.AudioItems;
        Array.Resize(ref items, items.Length + 1);
        items[items.Length - 1] = new AudioItem { Name = audioID, Clip = audioClip };
        category.AudioItems = items;
    }

    public static void FadeInCategory(string categoryName, float fadeInTime)
    {
        FadeCategory(categoryName, 1f, fadeInTime);
    }

    public static void FadeOutCategory(string categoryName, float fadeOutLength)
    {
        FadeCategory(categoryName, 0f, fadeOutLength);
    }

    static void FadeCategory(string categoryName, float volume, float time)
    {
        AudioCategory category = GetCategory(categoryName);
        if (category != null) category.Fade(volume, time);
        else if (current != null) Debug.LogWarning("AudioController: no category \"" + categoryName + "\"");
    }

    AudioItem FindItem(string audioID)
    {
        foreach (AudioCategory category in AudioCategories)
        {
            AudioItem item = Array.Find(category.AudioItems, i => i.Name == audioID);
            if (item != null) return item;
        }
        return null;
    }

    PlayingItem Begin(string audioID)
    {
        AudioItem item = FindItem(audioID);
        if (item == null)
        {
            Debug.LogWarning("AudioController: no audio item \"" + audioID + "\"");
            return null;
        }
        float length = item.Clip != null ? item.Clip.length : 0f;
        var playingItem = new PlayingItem { name = audioID, end = item.Loop ? float.PositiveInfinity : Time.unscaledTime + length };
        playing.Add(playingItem);
        return playingItem;
    }

    static void EndAfter(PlayingItem item, float time)
    {
        item.end = Math.Min(item.end, Time.unscaledTime + time);
    }
}
