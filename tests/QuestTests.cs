/*
 * Tests of the home scene's quest flow. Each boots the player harness on a fresh save or on one
 * written by AtHome, opens 04-Environment, and drives it with click, tap and frames commands.
 * Results are read back through the environment state, the UI state, project data objects, and the
 * save file on disk through Save; "show" prints an object's tree, which tests match as text.
 * Covered are the first start into the first level and back, decorating for a quest, redecorating
 * by long tap and in edit mode, the end of a day and its rewards, fix quests, quest bookkeeping
 * across a reboot, goal-to-state mapping, paid decorations and the last day.
 */
using System.IO;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using Dreamscapes.Quest;
using Fentaza.Dreamscapes;
using Fentaza.Dreamscapes.Environment;
using Fentaza.Dreamscapes.UI;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Game.Tests.PlayerHarness;

namespace Game.Tests
{
    /// <summary>J15–J18: the quest flow at home (first start, decorate, redecorate and edit mode, fix, end of day with its day complete window) and its rules.</summary>
    public class QuestTests
    {
        /// <summary>
        /// Path of the decorate window under the home UI; click and show paths are built from it.
        /// </summary>
        const string Decorate = Home + "/Decorate";

        /// <summary>
        /// Resolved from the scene container on each read, so it follows whichever home scene is
        /// loaded.
        /// </summary>
        static EnvironmentStates HomeState { get { return Scene<EnvironmentStateHandler>().CurrentStateEnum; } }

        /// <summary>
        /// This property hides the GamePlayer.Player class by name, which is why that class is
        /// written with its namespace in this file.
        /// </summary>
        static PlayerStateData Player { get { return Project<PlayerStateData>(); } }

        /// <summary>
        /// The finished list of a save that holds both first-day quests, ready for the end-of-day
        /// quest.
        /// </summary>
        const string Day1 = "\"finishedQuest\": [\"A01-D01-01\", \"A01-D01-02\"]";

        /// <summary>
        /// Converts the obscured ids to plain strings so that Assert.Equal compares them as text.
        /// </summary>
        static string[] Ids(ObscuredStringReactiveCollection ids) { return ids.Select(id => (string)id).ToArray(); }

        /// <summary>Boots on a save of the player's state and quests (and decorations), opens the home and closes the welcome announcement.</summary>
        static PlayerHarness AtHome(string state, string quests, string decorations = "\"A01-D01-01\": 1")
        {
            // Writes the save before booting, because BootHome reads the file. The decoration
            // index defaults to A01-D01-01 at index 1, and "" gives an empty index; index 1 of
            // A01-D01-01 is always marked as purchased.
            return new PlayerHarness().Saved("{\"PlayerStateData\": {" + state + "}, \"PlayerQuestData\": {" + quests
                + "}, \"PlayerDecorationData\": {\"decorationIndex\": {" + decorations + "}, \"purchasedDecoration\": {\"A01-D01-01\": [1]}}}").BootHome();
        }

        /// <summary>Takes the quest from the quest list; returns what that printed.</summary>
        static string TakeQuest(PlayerHarness game, string questId)
        {
            // Opens the quest list, waits for it, then clicks the row named by the quest id. The
            // printed text is returned so that callers can match messages such as "is not
            // interactable now".
            return game.Run("click " + Home + "/MainMenu/Quests", "frames 60", "click " + Home + "/Quests/Rows/" + questId, "frames 5");
        }

        /// <summary>
        /// Reads the file the game wrote, so asserts check what was saved, not only what is in
        /// memory.
        /// </summary>
        static JObject Save(PlayerHarness game) { return JObject.Parse(File.ReadAllText(Path.Combine(game.DataDir, "PlayerData.json"))); }

        static string Show(PlayerHarness game, string path) { return game.Run("show " + path); }

        /// <summary>A long tap on the object's sprite, held for frames.</summary>
        static string LongTap(PlayerHarness game, string path, int frames = 60)
        {
            // The third tap argument is how many frames the tap is held.
            Vector3 point = Camera.main.WorldToScreenPoint(GamePlayer.Player.Find(path).transform.position);
            return game.Run("tap " + point.x + " " + point.y + " " + frames, "frames 60");
        }

        /// <summary>
        /// From a fresh save, the intro object appears after 30 frames and the first quest's object
        /// 60 frames later; Escape and 340 frames reach the first level with A01-D01-01 active.
        /// </summary>
        [Fact]
        public void FirstStartPlaysTheIntroCutscenesGivesTheFirstQuestAndLeadsToTheFirstLevelThenHomeOffersTheQuest()
        {
            using (var game = new PlayerHarness().Boot())
            {
                SceneManager.LoadScene("04-Environment");
                game.Run("frames 30");
                Assert.Equal(EnvironmentStates.FirstInit, HomeState);
                Assert.NotNull(GameObject.Find("A00-D00-00-0(Clone)"));
                game.Run("frames 60");
                Assert.NotNull(GameObject.Find("A01-D01-01-0(Clone)"));
                game.Run("key Escape", "frames 340");
                Assert.Equal("05-Match-Three", SceneManager.GetActiveScene().name);
                Assert.Equal(new[] { "A01-D01-01" }, Ids(Project<PlayerQuestData>().activeQuest));

                // Ends the level as a win by zeroing moves and calling OnSuccess directly, without
                // playing.
                GameRule.Instance.currentProgress = 0;
                Scene<WinSystem>().OnSuccess();
                game.Run("frames 120", "click SceneContext/UI(Clone)/MatchThree(Clone)/Result/Continue", "frames 400");
                Assert.Equal("04-Environment", SceneManager.GetActiveScene().name);
                Assert.Equal(EnvironmentStates.Default, HomeState);
                Assert.Equal(EnumState.Encyclopedia_Quest, UiState);
                // Carriage returns are removed so the "\n" patterns match on either line ending.
                string list = Show(game, Home + "/Quests").Replace("\r", "");
                Assert.Contains("A01-D01-01\n      Cost \"1\"", list);
                Assert.DoesNotContain("NotEnoughDust", list);
                // Coming home only offers the quest; it stays active until taken.
                Assert.Equal(new[] { "A01-D01-01" }, Ids(Project<PlayerQuestData>().activeQuest));
                Assert.Empty(Engine.Errors);
            }
        }

        [Fact]
        public void DecorateQuestShowsItsChoicesAtTheDecorationPreviewsThePickAndSavesItAsTheQuestFinishes()
        {
            // Level 2, one star, no coins, the first quest active and an empty decoration index.
            using (var game = AtHome("\"level\": 2, \"star\": 1, \"coin\": 0", "\"activeQuest\": [\"A01-D01-01\"]", ""))
            {
                TakeQuest(game, "A01-D01-01");
                Assert.Equal(EnvironmentStates.Decorate, HomeState);
                // Confirm is not yet clickable right after the state change.
                Assert.Contains("is hidden or blocked", game.Run("click " + Decorate + "/Confirm"));
                game.Run("frames 120");
                // After 120 frames the camera target has moved to the bench's x.
                Assert.Equal(GamePlayer.Player.Find("Area 1/Bench").transform.position.x, GameObject.Find("Cinematic Target").transform.position.x);
                string window = Show(game, Decorate).Replace("\r", "");
                // Both choices are free and neither is selected yet; the window offers no Cancel.
                Assert.Contains("Item(Clone)[0] [Decorations/Bench_Wood] (off)\n      Name \"Bench_Wood\"\n      Price \"0\"", window);
                Assert.Contains("Item(Clone)[1] [Decorations/Bench_Stone] (off)\n      Name \"Bench_Stone\"\n      Price \"0\"", window);
                Assert.DoesNotContain("Cancel", window);

                // Picking item 1 previews Bench_Stone on the bench straight away.
                game.Run("click " + Decorate + "/Items/Item(Clone)[1]");
                Assert.Contains("[Decorations/Bench_Stone]", Show(game, "Area 1/Bench"));
                game.Run("click " + Decorate + "/Confirm", "frames 30");
                Assert.Contains("Pivot", Show(game, "Area 1/Bench"));
                Assert.True(AudioController.IsPlaying("SFX Sparkle"));
                game.Run("frames 90");
                Assert.Equal(EnvironmentStates.Default, HomeState);
                // The save holds the pick at index 1, the quest finished, the next quest active
                // and the star spent, 1 to 0.
                JObject save = Save(game);
                Assert.Equal(1, (int)save["PlayerDecorationData"]["decorationIndex"]["A01-D01-01"]);
                Assert.Equal(new[] { "A01-D01-01" }, save["PlayerQuestData"]["finishedQuest"].Select(id => (string)id));
                Assert.Equal(new[] { "A01-D01-02" }, save["PlayerQuestData"]["activeQuest"].Select(id => (string)id));
                Assert.Equal(0, (int)save["PlayerStateData"]["star"]);

                // The next quest costs the dust just spent.
                Assert.Contains("is not interactable now", TakeQuest(game, "A01-D01-02"));
                Assert.Empty(Engine.Errors);
            }
        }

        [Fact]
        public void LongTapAndEditModeReopenAFinishedQuestsChoicesAndTheShopIsAskedForWhenCoinsAreShort()
        {
            // 30 coins, A01-D01-01 finished and A01-D01-02 active; the default save owns
            // Bench_Stone at index 1.
            using (var game = AtHome("\"level\": 3, \"coin\": 30", "\"activeQuest\": [\"A01-D01-02\"], \"finishedQuest\": [\"A01-D01-01\"]"))
            {
                // A long tap on the unfinished quest's flowerbed is refused.
                Assert.Contains("Can't redecorate, quest not yet finished", LongTap(game, "Area 1/Flowerbed"));
                Assert.Equal(EnvironmentStates.Default, HomeState);
                // A 10-frame hold is too short to open the choices; the 60-frame hold below opens
                // them.
                LongTap(game, "Area 1/Bench", 10);
                Assert.Equal(EnvironmentStates.Default, HomeState);

                LongTap(game, "Area 1/Bench");
                Assert.Equal(EnvironmentStates.Decorate, HomeState);
                game.Run("frames 100");
                string window = Show(game, Decorate).Replace("\r", "");
                // Bench_Wood was never bought, so it costs 50; the owned, current Bench_Stone is
                // on and free.
                Assert.Contains("Item(Clone)[0] [Decorations/Bench_Wood] (off)\n      Name \"Bench_Wood\"\n      Price \"50\"", window);
                Assert.Contains("Item(Clone)[1] [Decorations/Bench_Stone] (on)\n      Name \"Bench_Stone\"\n      Price \"0\"", window);
                // With 30 coins, confirming the 50-coin item opens the shop and charges nothing.
                game.Run("click " + Decorate + "/Items/Item(Clone)[0]", "click " + Decorate + "/Confirm", "frames 60");
                Assert.Equal(EnumState.IAP_Shop, UiState);
                Assert.Equal(30, (int)Player.coin.Value);
                // Closing the shop and cancelling leaves the stone bench in place.
                game.Run("click " + Home + "/Shop/Close", "frames 60", "click " + Decorate + "/Cancel", "frames 100");
                Assert.Equal(EnvironmentStates.Default, HomeState);
                Assert.Contains("[Decorations/Bench_Stone]", Show(game, "Area 1/Bench"));

                // Edit mode lists each finished decoration with its edit icon.
                game.Run("click " + Home + "/MainMenu/Edit", "frames 60");
                Assert.Equal(EnvironmentStates.DecorateEditMode, HomeState);
                Assert.Contains("A01-D01-01 [Icons/Edit Bench]", Show(game, "DecorateEditViewModel(Clone)"));
                game.Run("click DecorateEditViewModel(Clone)/A01-D01-01", "frames 100", "click " + Decorate + "/Items/Item(Clone)[0]");
                // Coins are added only now, so the 80 on hand pay the 50 and leave 30.
                Project<PlayerStateDataMutator>().AddCoin(50);
                game.Run("click " + Decorate + "/Confirm", "frames 100");
                // Confirming from edit mode stays in edit mode and saves index 0, the wood bench.
                Assert.Equal(EnvironmentStates.DecorateEditMode, HomeState);
                Assert.Equal(30, (int)Player.coin.Value);
                Assert.Equal(0, Project<PlayerDecorationDataMutator>().GetDecorationIndex("A01-D01-01"));
                Assert.Contains("[Decorations/Bench_Wood]", Show(game, "Area 1/Bench"));

                game.Run("click " + Home + "/EditMode/Back", "frames 60");
                Assert.Equal(EnvironmentStates.Default, HomeState);
                // Leaving edit mode empties the edit view, so show prints only its name.
                Assert.Equal("DecorateEditViewModel(Clone)", Show(game, "DecorateEditViewModel(Clone)").Trim());
                Assert.Empty(Engine.Errors);
            }
        }

        [Fact]
        public void EndOfDayGivesTheDaysRewardsUnlocksTheNextAreaAndItsFixQuestSwapsTheDecoration()
        {
            // A01-D01-03, the end-of-day quest, is active, and Area 2 is still tinted.
            using (var game = AtHome("\"level\": 3, \"coin\": 30", "\"activeQuest\": [\"A01-D01-03\"], \"previousQuestId\": \"A01-D01-02\", " + Day1,
                "\"A01-D01-01\": 1, \"A01-D01-02\": 0"))
            {
                Assert.Contains("(tinted)", Show(game, "Area 2/Fountain"));
                TakeQuest(game, "A01-D01-03");
                Assert.Equal(EnvironmentStates.EndDay, HomeState);
                game.Run("frames 150");
                Assert.Equal(EnumState.MainMenu_DayComplete, UiState);
                // The day's two rewards are 200 and 1800.
                Assert.Equal(new[] { 200, 1800 }, Project<BookKeepingRewardData>().dayCompleteRewardViewData.Select(r => r.RewardAmount));
                string window = Show(game, Home + "/DayComplete");
                Assert.Contains("Title \"Day complete!\"", window);
                Assert.Contains("Icon [Sprites/Coin]", window);
                Assert.Contains("Amount \"200\"", window);
                Assert.Contains("Amount \"1800\"", window);
                game.Run("click " + Home + "/DayComplete/TapToContinue", "frames 60");
                Assert.Equal(EnumState.MainMenu_NewDay, UiState);
                game.Run("click " + Home + "/NewDay/Continue", "frames 200");
                Assert.Equal(EnvironmentStates.Default, HomeState);
                Assert.Equal(EnumState.MainMenu, UiState);
                // Coins are 30 plus the 200 reward; the 1800 reward becomes unlimited life time.
                Assert.Equal(230, (int)Player.coin.Value);
                Assert.Equal(1800d, (double)Player.unlimitedLifeRemainingTime.Value);
                // Area index 1 is unlocked, its fountain is no longer tinted, and the next day's
                // quest is active with its character placed.
                Assert.Equal(1, Scene<AreaLockController>().LastUnlockedAreaIndex);
                Assert.DoesNotContain("(tinted)", Show(game, "Area 2/Fountain"));
                Assert.Equal(new[] { "A02-D02-01" }, Ids(Project<PlayerQuestData>().activeQuest));
                Assert.Contains("Baker(Clone) iso (6, 0, 1)", Show(game, "Baker(Clone)"));

                // One star is added so the fix quest can be taken.
                Project<PlayerStateDataMutator>().AddStar(1);
                TakeQuest(game, "A02-D02-01");
                Assert.Equal(EnvironmentStates.Fix, HomeState);
                game.Run("frames 150");
                // The fix swaps the fountain to marble and shows a sparkle; the save then records
                // index 0 for it.
                Assert.Contains("[Decorations/Fountain_Marble]", Show(game, "Area 2/Fountain"));
                Assert.Contains("Sparkle(Clone)", Show(game, ""));
                game.Run("frames 60");
                Assert.Equal(EnvironmentStates.Default, HomeState);
                Assert.Equal(0, (int)Save(game)["PlayerDecorationData"]["decorationIndex"]["A02-D02-01"]);
                Assert.Equal(new[] { "A02-D02-02" }, Ids(Project<PlayerQuestData>().activeQuest));
                // The quest list still opens afterwards.
                game.Run("click " + Home + "/MainMenu/Quests", "frames 60");
                Assert.Equal(EnumState.Encyclopedia_Quest, UiState);
                Assert.Empty(Engine.Errors);
            }
        }
        [Fact]
        public void AFinishedQuestPaysItsDustOnceAndAddsTheQuestsWaitingForItAndTheNextStartReadsThemBack()
        {
            // The harness is kept outside the using block so the same data folder can be booted
            // again below.
            var game = new PlayerHarness();
            using (game.Boot())
            {
                var quests = Project<QuestSystem>();
                Project<PlayerStateDataMutator>().AddStar(3);
                quests.AddQuest("A01-D01-01");
                quests.AddQuest("A01-D01-01");
                // Adding the same quest twice keeps a single entry, and the day index is 1.
                Assert.Equal(new[] { "A01-D01-01" }, Ids(Project<PlayerQuestData>().activeQuest));
                Assert.Equal(1, quests.CurrentDayIndex);

                // Over two remove-and-add rounds, stars drop only once, 3 to 2, and the active
                // list ends with A01-D01-02 alone.
                quests.RemoveQuest("A01-D01-01");
                quests.AddQuest("A01-D01-01");
                quests.RemoveQuest("A01-D01-01");
                quests.AddQuest("A01-D01-01");
                Assert.Equal(new[] { "A01-D01-02" }, Ids(Project<PlayerQuestData>().activeQuest));
                Assert.Equal(2, (int)Player.star.Value);

                // Rebooting on the same folder reads the active, finished and previous quests and
                // the stars back from the save.
                game.Boot();
                Assert.Equal(new[] { "A01-D01-02" }, Ids(Project<PlayerQuestData>().activeQuest));
                Assert.Equal(new[] { "A01-D01-01" }, Ids(Project<QuestSystem>().GetFinishedQuestIds()));
                Assert.Equal("A01-D01-01", (string)Project<PlayerQuestData>().previousQuestId.Value);
                Assert.Equal(2, (int)Player.star.Value);
            }
        }

        [Fact]
        public void EachGoalGetsItsStateAndOnlyTheDefaultStateTakesUpAQuest()
        {
            // One decorate, fix, end-of-day and dialogue quest are paired with the state each goal
            // must set.
            using (var game = AtHome("\"level\": 5", "\"activeQuest\": [\"A01-D01-02\"], \"finishedQuest\": [\"A01-D01-01\"]"))
            {
                var handler = Scene<EnvironmentStateHandler>();
                var goals = new[]
                {
                    ("A01-D01-01", EnvironmentStates.Decorate), ("A02-D02-01", EnvironmentStates.Fix),
                    ("A01-D01-03", EnvironmentStates.EndDay), ("A02-D02-02", EnvironmentStates.Dialogue),
                };
                foreach (var (questId, state) in goals)
                {
                    // Each signal fires from Default, so each goal's own state shows.
                    handler.ChangeState(EnvironmentStates.Default);
                    Project<BookKeepingQuestData>().finishedQuest = new FinishedQuest(Project<QuestSystem>().GetQuest(questId));
                    Project<GlobalSignal.QuestFinishedPendingSignal>().Fire();
                    Assert.Equal(state, handler.CurrentStateEnum);
                }

                // Fired again while the state is Dialogue, the signal leaves it there: only
                // Default takes up a finished quest.
                Project<BookKeepingQuestData>().finishedQuest = new FinishedQuest(Project<QuestSystem>().GetQuest("A01-D01-02"));
                Project<GlobalSignal.QuestFinishedPendingSignal>().Fire();
                Assert.Equal(EnvironmentStates.Dialogue, handler.CurrentStateEnum);
            }
        }

        [Fact]
        public void ADecorationIsPaidForOnceAndStaysOwnedWhileAQuestsPickIsFree()
        {
            // Starts with 100 coins and the stone bench owned.
            using (var game = AtHome("\"level\": 3, \"star\": 1, \"coin\": 100", "\"activeQuest\": [\"A01-D01-02\"], \"finishedQuest\": [\"A01-D01-01\"]"))
            {
                for (int time = 0; time < 2; time++)
                {
                    // Opens the bench's choices outside a quest, as a redecoration.
                    Scene<EnvironmentStateHandler>().ChangeState(EnvironmentStates.Decorate, "A01-D01-01", false);
                    game.Run("frames 100");
                    // Bench_Wood costs 50 the first time and 0 once bought, so coins stay at 50
                    // after both rounds.
                    Assert.Contains("Bench_Wood\"\n      Price \"" + (time == 0 ? 50 : 0), Show(game, Decorate).Replace("\r", ""));
                    game.Run("click " + Decorate + "/Items/Item(Clone)[0]", "click " + Decorate + "/Confirm", "frames 100");
                    Assert.Equal(50, (int)Player.coin.Value);
                }
                Assert.True(Project<PlayerDecorationDataMutator>().IsDecorationPurchased("A01-D01-01", 0));

                TakeQuest(game, "A01-D01-02");
                game.Run("frames 100");
                // A quest's choice is free: Flowerbed_Tulips shows price 0, the coins stay 50, and
                // only the picked index 1 is recorded as purchased.
                Assert.Contains("Flowerbed_Tulips\"\n      Price \"0\"", Show(game, Decorate).Replace("\r", ""));
                game.Run("click " + Decorate + "/Items/Item(Clone)[1]", "click " + Decorate + "/Confirm", "frames 100");
                Assert.Equal(50, (int)Player.coin.Value);
                Assert.True(Project<PlayerDecorationDataMutator>().IsDecorationPurchased("A01-D01-02", 1));
                Assert.False(Project<PlayerDecorationDataMutator>().IsDecorationPurchased("A01-D01-02", 0));
            }
        }

        [Fact]
        public void TheDaysRewardsAreGivenOnceTheLastAreaStaysAndTheEndOfTheQuestsShowsComingSoon()
        {
            string finished = "\"finishedQuest\": [\"A01-D01-01\", \"A01-D01-02\", \"A01-D01-03\", \"A02-D02-01\", \"A02-D02-02\"]";
            // The save has no coins, area progress 1, every earlier quest finished and the last
            // quest of the day active.
            var game = AtHome("\"level\": 5, \"currentAreaProgress\": 1", "\"activeQuest\": [\"A02-D02-03\"], \"previousQuestId\": \"A02-D02-02\", " + finished,
                "\"A01-D01-01\": 1, \"A01-D01-02\": 0, \"A02-D02-01\": 0");
            using (game)
            {
                TakeQuest(game, "A02-D02-03");
                game.Run("frames 150");
                // The last day's only reward is 100.
                Assert.Equal(new[] { 100 }, Project<BookKeepingRewardData>().dayCompleteRewardViewData.Select(r => r.RewardAmount));
                var ui = Scene<UIEvent>();
                // Asking twice for the new day window still pays the reward once: coins go from 0
                // to 100.
                ui.TriggerChangeActiveState(EnumButtonBehavior.GoToState, EnumState.MainMenu_NewDay);
                ui.TriggerChangeActiveState(EnumButtonBehavior.GoToState, EnumState.MainMenu_NewDay);
                game.Run("frames 60", "click " + Home + "/NewDay/Continue", "frames 200");
                // With no quest left, coming soon is shown, area progress stays 1 and no quest is
                // active.
                Assert.Equal(EnumState.MainMenu_ComingSoon, UiState);
                Assert.Equal(100, (int)Player.coin.Value);
                Assert.Equal(1, (int)Player.currentAreaProgress.Value);
                Assert.Empty(Project<QuestSystem>().GetAllActiveQuests());

                // A third request pays nothing more.
                ui.TriggerChangeActiveState(EnumButtonBehavior.GoToState, EnumState.MainMenu_NewDay);
                game.Run("frames 60", "click " + Home + "/NewDay/Continue", "frames 200");
                Assert.Equal(100, (int)Player.coin.Value);

                // A reboot on the same save opens the home in Default and keeps the 100 coins.
                game.Boot();
                SceneManager.LoadScene("04-Environment");
                game.Run("frames 150");
                Assert.Equal(EnvironmentStates.Default, HomeState);
                Assert.Equal(100, (int)Player.coin.Value);
            }
        }
    }
}
