using System.IO;
using Fentaza.Dreamscapes;
using Fentaza.Dreamscapes.Audio;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Zenject;

namespace Game.Tests
{
    /// <summary>J22: music per scene and moment, the sound effects of the board, the music setting.</summary>
    public class SoundTests
    {
        static BGMControlManager Music { get { return AudioControlManager.Instance.bgmManager; } }

        static float MusicVolume
        {
            get
            {
                Music.gameAudioMixer.GetFloat("Music Volume", out float volume);
                return volume;
            }
        }

        [Fact]
        public void EachSceneAndMomentHasItsMusicAndClearedTilesPlayTheirSounds()
        {
            using (var game = new PlayerHarness().Boot())
            {
                game.Run("frames 60");
                Assert.True(AudioController.IsPlaying("Music First Time"));
                game.Run("click SceneContext/UI(Clone)/Splash(Clone)/MainMenu/Play", "key Escape", "frames 200");
                Assert.Equal("04-Environment", SceneManager.GetActiveScene().name);
                Assert.True(AudioController.IsPlaying("Music Decoration"));
                Assert.False(AudioController.IsPlaying("Music First Time"));
            }
            using (var game = MatchThreeTests.Play(MatchThreeTests.Level("\"moves\": 1", "{ \"tile\": \"Orange\", \"count\": 10 }")))
            {
                Assert.True(AudioController.IsPlaying("Jingle Match Three"));
                MatchThreeTests.Tap(game, 2, 0);
                MatchThreeTests.Tap(game, 2, 1);
                game.Run("frames 10");
                Assert.True(AudioController.IsPlaying("Goal Pop"));
                MatchThreeTests.Settle(game);
                game.Run("frames 90");
                Assert.True(AudioController.IsPlaying("Ambient Lose Continue"));
                Assert.Equal(0f, AudioController.GetCategory("BGM").Volume);

                game.Run("click SceneContext/UI(Clone)/MatchThree(Clone)/OutOfMoves/PlayOn", "frames 90");
                Assert.Equal(1f, AudioController.GetCategory("BGM").Volume);
                Assert.Empty(Engine.Errors);
            }
        }

        [Fact]
        public void MusicTurnedOffIsSavedAndStaysOffAtTheNextStartUntilTurnedOn()
        {
            using (var game = new PlayerHarness().Boot())
            {
                game.Run("frames 5");
                Assert.Equal(0f, MusicVolume);
                Music.SetMusic(false);
                Assert.Equal(-80f, MusicVolume);
                Assert.Matches("\"isMusicOn\": false", File.ReadAllText(Path.Combine(game.DataDir, PlayerDataManager.FileName)));

                game.Boot().Run("frames 5");
                Assert.False(Music.IsMusicOn);
                Assert.Equal(-80f, MusicVolume);
                Music.SetMusic(true);
                Assert.Equal(0f, MusicVolume);
                Assert.True(ProjectContext.Instance.Container.Resolve<PlayerAudioSettingData>().isMusicOn.Value);
            }
        }
    }
}
