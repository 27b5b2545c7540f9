/*
 * Builds the one game object that carries the audio control manager and fills in its sub-managers.
 * The controller gets five categories of named items, each with a clip of the given length and a
 * loop flag. The BGM manager gets a mixer with two snapshots and the names of the items it plays,
 * and the UI manager's button sounds are read from JSON. Every item name handed to the BGM and UI
 * managers is declared in one of the categories, so renaming an item means changing it in both
 * places.
 */
using Fentaza.Dreamscapes.Audio;
using UnityEngine;
using UnityEngine.Audio;

namespace GamePlayer
{
    /// <summary>
    /// The "Audio Control Manager" object (tag "AudioManager", where AudioControlManager.Instance looks for it): the
    /// Audio Toolkit controller with its categories and items, the mixer, and the music, sound-effect and interface
    /// managers. Built in the first scene so that its scene context injects it; on Start it initializes and keeps
    /// itself across scene loads. Clips are silent placeholders with a length.
    /// </summary>
    public static class AudioObjects
    {
        /// <summary>
        /// Each component is added to the same object and then stored on the manager, so all of the
        /// manager's references are set before Build returns; nothing here plays or starts
        /// anything.
        /// </summary>
        public static AudioControlManager Build()
        {
            var go = new GameObject("Audio Control Manager") { tag = "AudioManager" };
            var manager = go.AddComponent<AudioControlManager>();

            manager.audioController = go.AddComponent<AudioController>();
            manager.audioController.musicCrossFadeTime = 1f;
            // Category order is the order in which show lists playing items, and within a category
            // the items keep the order given here.
            manager.audioController.AudioCategories = new[]
            {
                // BGMControlManager fades the "BGM" category around its music.
                Category("BGM",
                    Item("Music First Time", 90f, true), Item("Music Initial", 90f, true), Item("Music Splash", 30f, true),
                    Item("Music Decoration", 90f, true), Item("Music Match Three", 90f, true), Item("Jingle Match Three", 90f, true),
                    Item("Music Sugar Rush", 30f, true), Item("Jingle Sugar Rush", 3f, false), Item("Fanfare Win", 5f, false),
                    Item("Music Lose Retry", 30f, true), Item("Music Quit", 3f, false)),
                Category("Ambient",
                    Item("Ambient Lose Continue", 10f, true), Item("Ambient Day Completed", 5f, false),
                    Item("Ambient Area Restored", 5f, false), Item("Ambient New Day", 5f, false)),
                Category("SFX", Item("Explosion RAINBOW", 1f, false), Item("SFX Sparkle", 1f, false)),
                Category("Environment Footstep", Item("Footstep Grass", 0.5f, true), Item("Footstep Stone", 0.5f, true)),
                Category("UI",
                    Item("UI Button", 0.3f, false), Item("UI Open Window", 0.5f, false), Item("UI Close", 0.3f, false),
                    Item("UI Hammer", 0.5f, false), Item("UI Confirm Decoration", 0.5f, false), Item("UI Play On", 1f, false)),
            };

            var bgm = manager.bgmManager = go.AddComponent<BGMControlManager>();
            // The mixer is created with its two snapshot names, and the next two lines look them
            // up by the same strings, so a renamed snapshot must change in all three places.
            bgm.gameAudioMixer = new AudioMixer("Game Mixer", "Default", "Result Win");
            bgm.defaultSnapshot = bgm.gameAudioMixer.FindSnapshot("Default");
            bgm.resultWinSnapshot = bgm.gameAudioMixer.FindSnapshot("Result Win");
            bgm.musicAudioMixerOnVolume = 0f;
            bgm.firstTimePlayAudioItemName = "Music First Time";
            bgm.initialAudioItemName = "Music Initial";
            bgm.splashAudioItemName = "Music Splash";
            bgm.decorationAudioItemName = "Music Decoration";
            bgm.matchThreeAudioItemName = "Music Match Three";
            bgm.jingleMatchThreeAudioItemName = "Jingle Match Three";
            bgm.sugarRushAudioItemName = "Music Sugar Rush";
            bgm.jingleSugarRushAudioItemName = "Jingle Sugar Rush";
            bgm.winFanfareAudioItemName = "Fanfare Win";
            // This item, like the day completed, area restored and new day items below, comes from
            // the Ambient category rather than BGM.
            bgm.loseContinueAudioItemName = "Ambient Lose Continue";
            bgm.loseRetryAudioItemName = "Music Lose Retry";
            bgm.quitAudioItemName = "Music Quit";
            bgm.dayCompletedAudioItemName = "Ambient Day Completed";
            bgm.areaRestoredAudioItemName = "Ambient Area Restored";
            bgm.newDayAudioItemName = "Ambient New Day";

            // The sound-effect manager gets no setup here.
            manager.sfxManager = go.AddComponent<SFXControlManager>();

            // FromJsonOverwrite writes only the fields the JSON names, so the manager's other
            // fields keep their values.
            manager.uiAudioManager = go.AddComponent<UIAudioControlManager>();
            // Its serialized fields are private, as the inspector sets them.
            JsonUtility.FromJsonOverwrite(@"{
                ""uiAudioItemDataList"": [
                    { ""buttonSoundType"": ""NORMAL_BUTTON"", ""audioItemUIName"": ""UI Button"" },
                    { ""buttonSoundType"": ""OPEN_WINDOW"", ""audioItemUIName"": ""UI Open Window"" },
                    { ""buttonSoundType"": ""CLOSE_BUTTON"", ""audioItemUIName"": ""UI Close"" },
                    { ""buttonSoundType"": ""HAMMER_BUTTON"", ""audioItemUIName"": ""UI Hammer"" },
                    { ""buttonSoundType"": ""CONFIRM_DECORATION_BUTTON"", ""audioItemUIName"": ""UI Confirm Decoration"" }
                ],
                ""audioItemPlayOnEffect"": ""UI Play On""
            }", manager.uiAudioManager);
            return manager;
        }

        /// <summary>
        /// The params array becomes the category's item list as passed, so a call with no items
        /// gives an empty array.
        /// </summary>
        static AudioCategory Category(string name, params AudioItem[] items)
        {
            return new AudioCategory { Name = name, AudioItems = items };
        }

        /// <summary>
        /// Each item gets a clip named after it with the given length; for example Item("Jingle
        /// Sugar Rush", 3f, false) yields a clip of length 3 that does not loop.
        /// </summary>
        static AudioItem Item(string name, float length, bool loop)
        {
            return new AudioItem { Name = name, Clip = new AudioClip(name, length), Loop = loop };
        }
    }
}
