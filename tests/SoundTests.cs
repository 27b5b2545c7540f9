/*
 * Checks, by sound name, what AudioController reports as playing at each step, and the volume of
 * its "BGM" category. Each step drives the booted game through PlayerHarness text commands:
 * "frames n" advances n frames, "click" and "tap" press, "key" sends a key, "show" dumps an
 * object. The tests cover the splash, match-three and home flows, footsteps as Amelia walks, and
 * the music toggle across a reboot. Most tests end by asserting that Engine.Errors stayed empty.
 */
using System.IO;
using Fentaza.Dreamscapes;
using Fentaza.Dreamscapes.Audio;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Game.Tests.PlayerHarness;

namespace Game.Tests
{
    /// <summary>J22: music per scene and moment, the sound effects of the board and the buttons, footsteps, the music setting.</summary>
    public class SoundTests
    {
        /// <summary>
        /// The getter goes through the AudioControlManager singleton on every read, so after
        /// game.Boot() it reaches the manager of the new run.
        /// </summary>
        static BGMControlManager Music { get { return AudioControlManager.Instance.bgmManager; } }

        static float MusicVolume
        {
            get
            {
                // The value is in decibels: the settings test below expects 0 with music on and
                // -80 with it off. The bool that GetFloat returns is not checked.
                Music.gameAudioMixer.GetFloat("Music Volume", out float volume);
                return volume;
            }
        }

        [Fact]
        public void EachSceneAndMomentHasItsMusicAndClearedTilesPlayTheirSounds()
        {
            using (var game = new PlayerHarness().Boot())
            {
                // The splash needs these frames to start its music before the first check.
                game.Run("frames 60");
                Assert.True(AudioController.IsPlaying("Music First Time"));
                // Escape during the intro skips it (see UiTests), so 200 frames later the
                // environment scene is active.
                game.Run("click SceneContext/UI(Clone)/Splash(Clone)/MainMenu/Play", "key Escape", "frames 200");
                Assert.Equal("04-Environment", SceneManager.GetActiveScene().name);
                Assert.True(AudioController.IsPlaying("Music Decoration"));
                Assert.False(AudioController.IsPlaying("Music First Time"));
            }
            // A single move makes the first swap the last one, and ten Orange tiles are the goal,
            // so the board ends on the out-of-moves screen.
            using (var game = MatchThreeTests.Play(MatchThreeTests.Level("\"moves\": 1", "{ \"tile\": \"Orange\", \"count\": 10 }")))
            {
                Assert.True(AudioController.IsPlaying("Jingle Match Three"));
                // The swap of column 2, rows 0 and 1 is expected to clear goal tiles, which is
                // when "Goal Pop" plays.
                MatchThreeTests.Tap(game, 2, 0);
                MatchThreeTests.Tap(game, 2, 1);
                game.Run("frames 10");
                Assert.True(AudioController.IsPlaying("Goal Pop"));
                MatchThreeTests.Settle(game);
                game.Run("frames 90");
                Assert.True(AudioController.IsPlaying("Ambient Lose Continue"));
                // While the lose ambient plays, the BGM category is held at 0; Play On must bring
                // it back to 1.
                Assert.Equal(0f, AudioController.GetCategory("BGM").Volume);

                game.Run("click SceneContext/UI(Clone)/MatchThree(Clone)/OutOfMoves/PlayOn", "frames 90");
                Assert.Equal(1f, AudioController.GetCategory("BGM").Volume);
                Assert.Empty(Engine.Errors);
            }
        }

        [Fact]
        public void AreaRestoredDayCompleteAndNewDayPlayOverTheHomesMusicAndButtonsPlayTheirSounds()
        {
            // The save holds player level 3, quest A01-D01-01 finished and A01-D01-02 active, so
            // BootHome opens a home with a quest ready to decorate.
            using (var game = new PlayerHarness().Saved("{\"PlayerStateData\": {\"level\": 3, \"star\": 2}, "
                + "\"PlayerQuestData\": {\"activeQuest\": [\"A01-D01-02\"], \"finishedQuest\": [\"A01-D01-01\"], \"previousQuestId\": \"A01-D01-01\"}, "
                + "\"PlayerDecorationData\": {\"decorationIndex\": {\"A01-D01-01\": 1}}}").BootHome())
            {
                game.Run("click " + Home + "/MainMenu/Quests");
                Assert.True(AudioController.IsPlaying("UI Open Window"));
                // The quest row opens Decorate; choosing item [0] and confirming completes the
                // quest and restores the area.
                game.Run("frames 60", "click " + Home + "/Quests/Rows/A01-D01-02", "frames 120", "click " + Home + "/Decorate/Items/Item(Clone)[0]",
                    "click " + Home + "/Decorate/Confirm");
                Assert.True(AudioController.IsPlaying("UI Confirm Decoration"));
                game.Run("frames 200");
                Assert.True(AudioController.IsPlaying("Ambient Area Restored"));
                Assert.Equal(0f, AudioController.GetCategory("BGM").Volume);
                game.Run("click " + Home + "/AreaRestored/Close");
                Assert.True(AudioController.IsPlaying("UI Close"));
                game.Run("frames 120");
                Assert.Equal(1f, AudioController.GetCategory("BGM").Volume);

                // Finishing the next quest, A01-D01-03, ends the day, which brings the Day
                // Completed and New Day screens.
                game.Run("click " + Home + "/MainMenu/Quests", "frames 60", "click " + Home + "/Quests/Rows/A01-D01-03", "frames 150");
                Assert.True(AudioController.IsPlaying("Ambient Day Completed"));
                // This check is to three decimal places, so any volume within 0.0005 of 0 passes.
                Assert.Equal(0f, AudioController.GetCategory("BGM").Volume, 3);
                game.Run("click " + Home + "/DayComplete/TapToContinue", "frames 60");
                Assert.True(AudioController.IsPlaying("Ambient New Day"));
                game.Run("click " + Home + "/NewDay/Continue", "frames 200");
                Assert.True(AudioController.IsPlaying("Music Decoration"));
                Assert.Equal(1f, AudioController.GetCategory("BGM").Volume);
                Assert.Empty(Engine.Errors);
            }
        }

        [Fact]
        public void FootstepsFollowTheGroundUnderAmeliaWhileSheWalks()
        {
            // The walk starts on the second day, so Amelia's position and the areas match the taps
            // below.
            using (var game = DialogueTests.SecondDay())
            {
                // Off the ground a tap walks nowhere, and no step sounds.
                game.Run("tap 1000 300", "frames 10");
                // The OR is false only when neither surface sound plays.
                Assert.False(AudioController.IsPlaying("Footstep Stone") || AudioController.IsPlaying("Footstep Grass"));

                // From the stone square of the second area to the lawn of the first.
                game.Run("tap 180 780", "frames 3");
                Assert.True(AudioController.IsPlaying("Footstep Stone"));
                Assert.False(AudioController.IsPlaying("Footstep Grass"));
                game.Run("frames 40");
                Assert.True(AudioController.IsPlaying("Footstep Grass"));
                Assert.False(AudioController.IsPlaying("Footstep Stone"));
                game.Run("frames 60");
                Assert.StartsWith("Amelia iso (3, 0, 2)", game.Run("show Amelia"));
                Assert.False(AudioController.IsPlaying("Footstep Grass"));
                Assert.Empty(Engine.Errors);
            }
        }

        [Fact]
        public void MusicTurnedOffInTheSettingsIsSavedAndStaysOffAtTheNextStartUntilTurnedOn()
        {
            // Escape in the level opens this settings panel; its Music button toggles the music.
            const string Settings = "SceneContext/UI(Clone)/MatchThree(Clone)/Game/Settings";
            string level = MatchThreeTests.Level("\"moves\": 20", "{ \"tile\": \"Red\", \"count\": 6 }");
            using (var game = MatchThreeTests.Play(level))
            {
                Assert.Equal(0f, MusicVolume);
                game.Run("key Escape", "click " + Settings + "/Music");
                Assert.Equal(-80f, MusicVolume);
                // The toggle writes the save file at once, so the file already holds "isMusicOn":
                // false before any restart.
                Assert.Matches("\"isMusicOn\": false", File.ReadAllText(Path.Combine(game.DataDir, PlayerDataManager.FileName)));

                // Boot restarts the same harness over its data directory, and Play loads the same
                // level again, so the setting must come back from the file.
                MatchThreeTests.Play(level, game.Boot());
                Assert.False(Music.IsMusicOn);
                Assert.Equal(-80f, MusicVolume);
                game.Run("key Escape", "click " + Settings + "/Music");
                Assert.Equal(0f, MusicVolume);
                // Project<PlayerAudioSettingData>() reads the project-wide data, which turning the
                // music back on sets to true.
                Assert.True(Project<PlayerAudioSettingData>().isMusicOn.Value);
            }
        }
    }
}
