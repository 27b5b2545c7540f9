using System.Linq;
using Dreamscapes.Dialogue;
using Fentaza.Dreamscapes.UI;
using GamePlayer;
using Slate;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Zenject;

namespace Game.Tests
{
    /// <summary>J20–J21: the splash intro cutscene with its typed dialogue lines; the dialogue texts and their rules.</summary>
    public class DialogueTests
    {
        const string Intro = "SceneContext/UI(Clone)/Splash(Clone)/IntroCutscene";
        const string Tap = "click " + Intro + "/TapArea";

        static Cutscene IntroCutscene { get { return Player.Find(Intro).GetComponent<Cutscene>(); } }

        static string Line { get { return Player.Find(Intro + "/Line").GetComponent<UnityEngine.UI.Text>().text; } }

        static DialogueSystem Dialogues { get { return ProjectContext.Instance.Container.Resolve<DialogueSystem>(); } }

        /// <summary>Boots and presses Play on the splash menu; the intro cutscene starts.</summary>
        static PlayerHarness StartIntro(string lang = "en_US.UTF-8")
        {
            var game = new PlayerHarness(lang).Boot();
            game.Run("frames 60", "click SceneContext/UI(Clone)/Splash(Clone)/MainMenu/Play");
            return game;
        }

        [Fact]
        public void TheIntroShowsEachLineWithItsSpeakerAndPortraitThenGoesHome()
        {
            using (var game = StartIntro())
            {
                game.Run("frames 200");
                string shown = game.Run("show " + Intro);
                Assert.Contains("Picture [Cutscenes/Intro/Old House]", shown);
                Assert.Contains("Portrait [Portraits/Lily]", shown);
                Assert.Contains("Name \"Lily\"", shown);
                Assert.Contains("Line \"Welcome home! This old house needs some love.\"", shown);

                game.Run(Tap, "frames 60");
                shown = game.Run("show " + Intro);
                Assert.Contains("Portrait [Portraits/Oscar]", shown);
                Assert.Contains("Name \"Oscar\"", shown);
                Assert.StartsWith("Solve", Line);

                game.Run("frames 200", Tap, "frames 60");
                Assert.Contains("Picture [Cutscenes/Intro/Garden]", game.Run("show " + Intro));
                Assert.StartsWith("Let's start", Line);

                game.Run("frames 120", Tap, "frames 240");
                Assert.Equal("04-Environment", SceneManager.GetActiveScene().name);
                Assert.Empty(Engine.Errors);
            }
        }

        [Fact]
        public void ADialogueClipPausesTheCutsceneUntilItsLineIsClosedAndATapWhileTypingOnlyCompletesIt()
        {
            using (var game = StartIntro())
            {
                game.Run("frames 90");
                Assert.False(IntroCutscene.isPaused);
                string typing = Line;
                Assert.StartsWith("Welcome", typing);
                Assert.NotEqual("Welcome home! This old house needs some love.", typing);

                game.Run(Tap);
                Assert.Equal("Welcome home! This old house needs some love.", Line);
                Assert.True(IntroCutscene.isPaused);
                Assert.Equal(2.49f, IntroCutscene.currentTime, 3);

                game.Run("frames 300");
                Assert.True(IntroCutscene.isPaused);
                Assert.Equal(2.49f, IntroCutscene.currentTime, 3);
                Assert.Equal(EnumState.Splash_IntroCutscene, Object.FindObjectOfType<UIModel>().activeState.Name);

                game.Run(Tap, "frames 30");
                Assert.False(IntroCutscene.isPaused);
                Assert.True(IntroCutscene.currentTime > 2.5f);
                Assert.StartsWith("Solve", Line);

                game.Run("frames 200");
                Assert.True(IntroCutscene.isPaused);
                Assert.Equal(4.49f, IntroCutscene.currentTime, 3);
            }
        }

        [Fact]
        public void DialogueLinesAreGroupedByIdBeforeTheUnderscoreAndEachNamesTheNextInTheFile()
        {
            using (var game = new PlayerHarness().Boot())
            {
                Dialogue first = Dialogues.GetDialogue("A01-D01-01-0");
                Assert.Equal(new[] { "Oscar", "Lily" }, first.GetDialogueItem().Select(item => item.actorId));
                Assert.Equal("The living room is a mess. Shall we tidy it?", first.GetDialogueItem()[0].localizedLine);
                Assert.Single(Dialogues.GetDialogue("A01-D01-01-1").GetDialogueItem());

                Assert.Equal("A01-D01-01-1", Dialogues.GetNextDialogueId("A01-D01-01", 0));
                Assert.Equal("", Dialogues.GetNextDialogueId("A01-D01-01", 1));
                Assert.False(Dialogues.IsDialogueExist("A01-D01-01"));
                Assert.Null(Dialogues.GetDialogue("A01-D01-09-0"));
            }
        }

        [Fact]
        public void AfterALanguageChangeTheSameDialoguesAndCutsceneLinesAreInTheNewLanguage()
        {
            using (var game = new PlayerHarness().Boot())
            {
                Dialogue first = Dialogues.GetDialogue("A01-D01-01-0");
                ProjectContext.Instance.Container.Resolve<LocalizationSystem>().SetLanguage("es-ES");
                Assert.Equal("¡Sí! Un sofá nuevo sería precioso.", first.GetDialogueItem()[1].localizedLine);

                game.Boot();
                Assert.Equal("El salón está hecho un desastre. ¿Lo ordenamos?", Dialogues.GetDialogue("A01-D01-01-0").GetDialogueItem()[0].localizedLine);
                game.Run("frames 60", "click SceneContext/UI(Clone)/Splash(Clone)/MainMenu/Play", Tap, "frames 200");
                Assert.Equal("¡Bienvenida a casa! Esta vieja casa necesita cariño.", Line);
            }
        }
    }
}
