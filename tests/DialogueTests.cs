/*
 * Drives the game through PlayerHarness command strings (clicks, key presses, frame counts) and
 * checks cutscenes and dialogue: the splash intro pauses on each typed line until a tap closes it,
 * the first-start conversation plays in French, DialogueSystem looks dialogues up by id, a
 * language switch changes the texts, and a quest cutscene plays on the second day. StartIntro,
 * SecondDay and TakeDialogueQuest build the starting state that each test then advances with Run.
 * IntroCutscene, Line and Playing look their object up again on every read, so each value reflects
 * the live scene after the latest Run call.
 */
using System;
using System.Linq;
using Assets.UltimateIsometricToolkit.Scripts.Core;
using Dreamscapes.Dialogue;
using Fentaza.Dreamscapes;
using Fentaza.Dreamscapes.Environment;
using Fentaza.Dreamscapes.UI;
using GamePlayer;
using Slate;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Game.Tests.PlayerHarness;

namespace Game.Tests
{
    /// <summary>
    /// J20–J21: the splash intro cutscene and the dialogue quest's cutscene at home with their typed dialogue lines; the
    /// dialogue texts and their rules.
    /// </summary>
    public class DialogueTests
    {
        /// <summary>
        /// Hierarchy path of the intro cutscene object; Tap and Line are built from it, so a
        /// renamed object only needs this string changed.
        /// </summary>
        const string Intro = "SceneContext/UI(Clone)/Splash(Clone)/IntroCutscene";
        const string Tap = "click " + Intro + "/TapArea";
        /// <summary>
        /// Root name of the quest cutscene's clone; Playing finds it by this name, so it only
        /// resolves while the cutscene exists, and it is gone once the cutscene ends.
        /// </summary>
        const string QuestCutscene = "A02-D02-02-1(Clone)";
        const string QuestTap = "click " + QuestCutscene + "/Dialogue/TapArea";

        /// <summary>
        /// Resolved on each read rather than cached, so a read after a second Boot does not reuse
        /// an object from before it.
        /// </summary>
        static Cutscene IntroCutscene { get { return Player.Find(Intro).GetComponent<Cutscene>(); } }

        /// <summary>
        /// The text as it is now, which may be a partly typed line; the tests compare it before and
        /// after a tap to tell typing from a completed line.
        /// </summary>
        static string Line { get { return Player.Find(Intro + "/Line").GetComponent<UnityEngine.UI.Text>().text; } }

        static DialogueSystem Dialogues { get { return Project<DialogueSystem>(); } }

        /// <summary>
        /// Boots on a save of the second day whose next quest is the dialogue quest A02-D02-02, opens the home (Amelia
        /// stands on the square of the second area) and closes the welcome announcement.
        /// </summary>
        internal static PlayerHarness SecondDay()
        {
            // The save has the first four quests finished and A02-D02-02 active, at level 3 with
            // area progress 1, so the quest list offers the dialogue quest; decorationIndex picks
            // the variant each finished quest shows.
            return new PlayerHarness().Saved("{\"PlayerStateData\": {\"level\": 3, \"star\": 1, \"currentAreaProgress\": 1}, "
                + "\"PlayerQuestData\": {\"activeQuest\": [\"A02-D02-02\"], \"finishedQuest\": [\"A01-D01-01\", \"A01-D01-02\", \"A01-D01-03\", \"A02-D02-01\"]}, "
                + "\"PlayerDecorationData\": {\"decorationIndex\": {\"A01-D01-01\": 1, \"A01-D01-02\": 0, \"A02-D02-01\": 0}}}").BootHome();
        }

        /// <summary>Takes the dialogue quest from the quest list: the camera goes to the quest's point (1 s), then its cutscene plays.</summary>
        static void TakeDialogueQuest(PlayerHarness game)
        {
            // The first 60-frame wait lets the quest list open; the second covers the camera move
            // before the cutscene begins.
            game.Run("click " + Home + "/MainMenu/Quests", "frames 60", "click " + Home + "/Quests/Rows/A02-D02-02", "frames 60");
        }

        /// <summary>
        /// GameObject.Find returns null once the cutscene has been destroyed, so this property is
        /// only read while it plays.
        /// </summary>
        static Cutscene Playing { get { return GameObject.Find(QuestCutscene).GetComponent<Cutscene>(); } }

        /// <summary>
        /// Line ends are normalised to \n so that the regular expression in the quest dialogue test
        /// can end its match on \n.
        /// </summary>
        static string Shown(PlayerHarness game) { return game.Run("show " + QuestCutscene).Replace("\r", ""); }

        /// <summary>Boots and presses Play on the splash menu; the intro cutscene starts.</summary>
        static PlayerHarness StartIntro(string lang = "en_US.UTF-8")
        {
            // The locale string goes to the harness; the tests pass fr_FR.UTF-8 to start in French
            // instead of the English default.
            var game = new PlayerHarness(lang).Boot();
            game.Run("frames 60", "click SceneContext/UI(Clone)/Splash(Clone)/MainMenu/Play");
            return game;
        }

        [Fact]
        public void ADialogueClipPausesTheCutsceneUntilItsLineIsClosedAndATapWhileTypingOnlyCompletesIt()
        {
            using (var game = StartIntro())
            {
                // After 90 frames the first line is still being typed: it starts with "Welcome"
                // but is not complete yet, and the cutscene is not paused.
                game.Run("frames 90");
                Assert.False(IntroCutscene.isPaused);
                string typing = Line;
                Assert.StartsWith("Welcome", typing);
                Assert.NotEqual("Welcome home! This old house needs some love.", typing);

                // A tap while typing only completes the line; the cutscene is then paused at 2.49
                // s, the end of the first dialogue clip.
                game.Run(Tap);
                Assert.Equal("Welcome home! This old house needs some love.", Line);
                Assert.True(IntroCutscene.isPaused);
                Assert.Equal(2.49f, IntroCutscene.currentTime, 3);

                // With no tap for 300 frames the pause holds: the time stays at 2.49 and the UI
                // state stays on the intro cutscene.
                game.Run("frames 300");
                Assert.True(IntroCutscene.isPaused);
                Assert.Equal(2.49f, IntroCutscene.currentTime, 3);
                Assert.Equal(EnumState.Splash_IntroCutscene, UiState);

                // A second tap closes the line, so the time moves past 2.5 and the next line
                // starts; 200 frames later the cutscene pauses again at 4.49, the end of the next
                // clip.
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
        public void AFirstStartShowsTheInitialConversationATapAtATimeUntilBackSkipsItThenLevelOneWithTheFirstQuestOnce()
        {
            using (var game = StartIntro("fr_FR.UTF-8"))
            {
                const string Dialog = Home + "/Dialog", TapDialog = "click " + Dialog + "/TapArea";
                Func<string> line = () => Player.Find(Dialog + "/Line").GetComponent<UnityEngine.UI.Text>().text;
                // Escape skips the intro, and 160 frames later the home shows the initial
                // conversation in the MainMenu_Dialog state.
                game.Run("frames 30", "key Escape", "frames 160");
                Assert.Equal(EnumState.MainMenu_Dialog, UiState);
                Assert.StartsWith("Lily: Nous", line());
                Assert.NotEqual("Lily: Nous y voilà, Amelia. La maison a connu des jours meilleurs.", line());

                // The first tap completes the typed line; the second closes it and the next
                // speaker's line begins typing.
                game.Run(TapDialog);
                Assert.Equal("Lily: Nous y voilà, Amelia. La maison a connu des jours meilleurs.", line());
                game.Run(TapDialog, "frames 60");
                Assert.StartsWith("Amelia: Al", line());
                // 300 frames with no tap leave the environment scene active: the conversation does
                // not move on without input.
                game.Run("frames 300");
                Assert.Equal("04-Environment", SceneManager.GetActiveScene().name);

                // Escape skips the rest of the conversation and leads to the match-three scene
                // with exactly one active quest, the first, not added twice.
                game.Run("key Escape", "frames 400");
                Assert.Equal("05-Match-Three", SceneManager.GetActiveScene().name);
                Assert.Equal(new[] { "A01-D01-01" }, Project<PlayerQuestData>().activeQuest.Select(id => (string)id));
                Assert.Empty(Engine.Errors);
            }
        }

        [Fact]
        public void DialogueLinesAreGroupedByIdBeforeTheUnderscoreAndEachNamesTheNextInTheFile()
        {
            using (var game = new PlayerHarness().Boot())
            {
                // The dialogue id A01-D01-01-0 holds two items, one per speaker in file order, and
                // its first line is checked in English.
                Dialogue first = Dialogues.GetDialogue("A01-D01-01-0");
                Assert.Equal(new[] { "Oscar", "Lily" }, first.GetDialogueItem().Select(item => item.actorId));
                Assert.Equal("The living room is a mess. Shall we tidy it?", first.GetDialogueItem()[0].localizedLine);
                Assert.Single(Dialogues.GetDialogue("A01-D01-01-1").GetDialogueItem());

                // GetNextDialogueId takes the quest id and an index: index 0 yields the id ending
                // -1, and index 1, the last dialogue of this quest, yields an empty string.
                Assert.Equal("A01-D01-01-1", Dialogues.GetNextDialogueId("A01-D01-01", 0));
                Assert.Equal("", Dialogues.GetNextDialogueId("A01-D01-01", 1));
                // The bare quest id without a -N suffix is not a dialogue, and an unknown id
                // returns null instead of throwing.
                Assert.False(Dialogues.IsDialogueExist("A01-D01-01"));
                Assert.Null(Dialogues.GetDialogue("A01-D01-09-0"));
            }
        }

        [Fact]
        public void AfterALanguageChangeTheSameDialoguesAndCutsceneLinesAreInTheNewLanguage()
        {
            using (var game = new PlayerHarness().Boot())
            {
                // The dialogue is fetched while English is set; after SetLanguage the same object
                // returns Spanish, so localizedLine is resolved on read, not when the dialogue is
                // fetched.
                Dialogue first = Dialogues.GetDialogue("A01-D01-01-0");
                Project<LocalizationSystem>().SetLanguage("es-ES");
                Assert.Equal("¡Sí! Un sofá nuevo sería precioso.", first.GetDialogueItem()[1].localizedLine);

                // A second Boot keeps Spanish: the lookup and the intro cutscene's first line both
                // come up translated; the Tap completes that line so Line holds the whole text.
                game.Boot();
                Assert.Equal("El salón está hecho un desastre. ¿Lo ordenamos?", Dialogues.GetDialogue("A01-D01-01-0").GetDialogueItem()[0].localizedLine);
                game.Run("frames 60", "click SceneContext/UI(Clone)/Splash(Clone)/MainMenu/Play", Tap, "frames 200");
                Assert.Equal("¡Bienvenida a casa! Esta vieja casa necesita cariño.", Line);
            }
        }

        [Fact]
        public void ADialogueQuestShowsItsLinesATapAtATimeWithSpeakerAndPortraitInTheLanguageChosenWhileTheQuestGoesOn()
        {
            using (var game = SecondDay())
            {
                // Row [1] of the language list is chosen and confirmed before the quest starts,
                // which is why the lines checked below are French.
                game.Run("click " + Home + "/MainMenu/Language", "frames 60", "click " + Home + "/ChangeLanguage/Languages/LanguageRow(Clone)[1]",
                    "click " + Home + "/ChangeLanguage/OK", "frames 60");
                TakeDialogueQuest(game);
                // A tap with no line shown closes nothing: the cutscene goes on to its first line.
                game.Run(QuestTap, "frames 100");
                // The dump lists the speaker name, the portrait path and the line; the line is
                // still being typed, so its end is not there yet.
                string shown = Shown(game);
                Assert.Contains("Name \"Gardener\"", shown);
                Assert.Contains("Portrait [Portraits/Gardener]", shown);
                Assert.Contains("Line \"La ", shown);
                Assert.DoesNotContain("Amelia.\"", shown);

                // One tap completes the gardener's line and the next closes it; 30 frames later
                // the player character speaks, and the pattern matches a whole line that starts
                // with C' up to its closing quote.
                game.Run(QuestTap);
                Assert.Contains("Line \"La fontaine chante de nouveau ! Merci, Amelia.\"", Shown(game));
                game.Run(QuestTap, "frames 30");
                shown = Shown(game);
                Assert.Contains("Name \"Amelia\"", shown);
                Assert.Contains("Portrait [Portraits/Amelia]", shown);
                Assert.Matches("Line \"C'[^\"]*\"\n", shown);

                // While the cutscene is still on screen the quest already counts as finished and
                // A02-D02-03 is the only active quest.
                Assert.Equal(EnvironmentStates.Default, Scene<EnvironmentStateHandler>().CurrentStateEnum);
                var quests = Project<PlayerQuestData>();
                Assert.Equal(new[] { "A02-D02-03" }, quests.activeQuest.Select(id => (string)id));
                Assert.Contains("A02-D02-02", quests.finishedQuest.Select(id => (string)id));
                Assert.Empty(Engine.Errors);
            }
        }

        [Fact]
        public void AQuestCutsceneMovesTheCameraAndAmeliaAndPausesOnEachLineUntilItIsClosedThenTheGameGoesOnWhereItLeft()
        {
            using (var game = SecondDay())
            {
                TakeDialogueQuest(game);
                // The start position is taken right after the quest is picked; after 50 frames the
                // camera has covered more than half the distance to cameraTarget and zoomed in to
                // size 6.
                Vector3 cameraTarget = new Vector3(5, 5.5f, -100), start = Camera.main.transform.position;
                game.Run("frames 50");
                Assert.Equal(6f, Camera.main.orthographicSize);
                Assert.True(Vector3.Distance(Camera.main.transform.position, cameraTarget) < Vector3.Distance(start, cameraTarget) / 2);
                var amelia = GameObject.Find("Amelia").GetComponent<IsoTransform>();
                // For the cutscene the player character is put at iso (7, 0, 3), facing back.
                Assert.Equal(new Vector3(7, 0, 3), amelia.Position);
                Assert.Contains("<idle_back>", game.Run("show Amelia/Character"));

                game.Run("frames 60");
                // The pan target has reached cameraTarget, and the talk balloon sits 2 units above
                // the current speaker, the gardener first.
                Assert.Equal(cameraTarget, GameObject.Find("PC2DPanTarget").transform.position);
                Assert.Equal(GameObject.Find("Gardener(Clone)").transform.position + new Vector3(0, 2), GameObject.Find(QuestCutscene + "/Talkballoon").transform.position);

                // The cutscene pauses at 3.49 on the gardener's line; a tap closes it, playback
                // resumes and the balloon moves above the player character.
                game.Run("frames 150");
                Assert.True(Playing.isPaused);
                Assert.Equal(3.49f, Playing.currentTime, 3);
                Assert.Contains("Line \"The fountain sings again! Thank you, Amelia.\"", Shown(game));
                game.Run(QuestTap, "frames 30");
                Assert.False(Playing.isPaused);
                Assert.Contains("Name \"Amelia\"", Shown(game));
                Assert.Equal(GameObject.Find("Amelia").transform.position + new Vector3(0, 2), GameObject.Find(QuestCutscene + "/Talkballoon").transform.position);

                // The last two lines are each closed by a tap; then the cutscene object is
                // destroyed, the camera size is back to 8 and the player character stands at iso
                // (9, 0, 1).
                game.Run("frames 150", QuestTap, "frames 150", QuestTap, "frames 180");
                Assert.Null(GameObject.Find(QuestCutscene));
                Assert.Equal(8f, Camera.main.orthographicSize);
                Assert.StartsWith("Amelia iso (9, 0, 1) at 540,960", game.Run("show Amelia"));
                Assert.Empty(Engine.Errors);
            }
        }
    }
}
