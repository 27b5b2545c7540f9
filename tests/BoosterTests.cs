/*
 * Drives boosters, play-on, quitting and the end-of-level bonus through the MatchThree UI. It
 * clicks paths under Ui and reads back the "show" text. Bombs counts the explosive tiles on the
 * board. RunOutOfMoves zeroes currentProgress so that the out-of-moves offer appears. Coins,
 * booster amounts and lives are read from project-wide data, while board and game state come from
 * scene objects. Every check waits for Settle or for frames to run, because the flows advance only
 * as frames pass.
 */
using System.Collections.Generic;
using System.Linq;
using Fentaza.Dreamscapes;
using Fentaza.Dreamscapes.UI;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Game.Tests.MatchThreeTests;
using static Game.Tests.SpecialTests;
using static Game.Tests.PlayerHarness;

namespace Game.Tests
{
    /// <summary>J10 in-game boosters, J11 play-on and quitting, J12 the end bonus; then prices, play-on steps and bonus counts.</summary>
    public class BoosterTests
    {
        /// <summary>
        /// The UI paths below are relative to this root, the MatchThree canvas cloned under the
        /// scene's context.
        /// </summary>
        const string Ui = "SceneContext/UI(Clone)/MatchThree(Clone)/";

        static int Bombs()
        {
            int bombs = 0;
            Scene<MatchThreeBoard>().ExecuteActionOnAllTile(tile => bombs += tile.IsExplosive ? 1 : 0);
            return bombs;
        }

        /// <summary>Uses the level's moves up, so that the board offers to play on once it settles.</summary>
        static void RunOutOfMoves(PlayerHarness game)
        {
            // The tests treat currentProgress as the moves left: 20 remain after a free shovel
            // use, and 5 after playing on. Zeroing it, then AnimateTime and 60 frames, brings up
            // the offer.
            GameRule.Instance.currentProgress = 0;
            Scene<MatchThreeRunningSystem>().AnimateTime();
            game.Run("frames 60");
        }

        [Fact]
        public void AShovelClearsTheTileTappedAfterAnEmptyCellAndWithNoneLeftTheAdviceOffersItForCoinsOrTheShop()
        {
            // Puts an 'x' in the level board in place of the Y that ends each row's "BYPRGBY". Two
            // changes only these: the tap on (6, 6) must leave the shovel armed, and the tap on
            // (3, 3) must then use it.
            string[] board = Board.Select(row => row.Replace("BYPRGBY", "BYPRGBx")).ToArray();
            using (var game = Play(Level("\"moves\": 20", "{ \"tile\": \"Orange\", \"count\": 50 }", board)))
            {
                Project<PlayerBoosterDataMutator>().AddBoosterAmount(BoosterType.SHOVEL, 1);
                Assert.Contains("Amount \"1\"", game.Run("frames 30", "show " + Ui + "Game/Boosters/Shovel"));
                game.Run("click " + Ui + "Game/Boosters/Shovel");
                Assert.Equal(BoosterType.SHOVEL, Scene<InGameBoosterController>().activeBooster.Type);

                // The shovel is spent only on the tile it clears: the tile explodes, the count
                // drops to 0, and no move is used (20 left).
                Tap(game, 6, 6);
                game.Run("frames 60");
                Assert.NotNull(Scene<InGameBoosterController>().activeBooster);
                Tile smashed = At(3, 3);
                Tap(game, 3, 3);
                game.Run("frames 40");
                Assert.True(smashed.isExploded);
                Settle(game);
                Assert.Null(Scene<InGameBoosterController>().activeBooster);
                Assert.Contains("Amount \"0\"", game.Run("show " + Ui + "Game/Boosters/Shovel"));
                Assert.Equal(20, GameRule.Instance.currentProgress);

                // With no shovels left, the click opens the advice window offering three for 900.
                // Its Ok leads to the IAP shop and the count stays 0, so nothing was bought.
                game.Run("click " + Ui + "Game/Boosters/Shovel", "frames 60");
                string advice = game.Run("show " + Ui + "Advice");
                Assert.Contains("Information \"The shovel clears the tile you tap.\"", advice);
                Assert.Contains("Cost \"900\"", advice);
                Assert.Contains("Amount \"3\"", advice);
                game.Run("click " + Ui + "Advice/Ok", "frames 60");
                Assert.Equal(EnumState.IAP_Shop, UiState);
                Assert.Equal(0, Project<PlayerBoosterDataMutator>().GetBoosterAmount(BoosterType.SHOVEL));
                Assert.Empty(Engine.Errors);
            }
        }

        [Fact]
        public void EachShovelCostsItsPriceForThreeAndClearsItsReach()
        {
            using (var game = Play(Level("\"moves\": 20", "{ \"tile\": \"Orange\", \"count\": 50 }")))
            {
                Project<PlayerStateDataMutator>().AddCoin(10000);
                var hud = Scene<CanvasGUIGame>();
                var advice = Scene<CanvasGUIAdviceWindow>();
                int coins = 10000;
                // The three HUD boosters cost 900, 3500 and 3500 for three each. Starting from
                // 10000 coins, the balance falls to 9100, then 5600, then 2100.
                foreach (var (booster, price) in hud.boosters.Zip(new[] { 900, 3500, 3500 }))
                {
                    advice.SetBooster(booster);
                    Assert.Equal(price.ToString(), advice.textCost.text);
                    advice.ClickBuyButton();
                    Assert.Equal(coins -= price, (int)Project<PlayerStateData>().coin.Value);
                    Assert.Equal(3, Project<PlayerBoosterDataMutator>().GetBoosterAmount(booster.boosterType));
                }
                Assert.Equal(EnumState.MainMenu_Reward, UiState);

                var controller = Scene<InGameBoosterController>();
                // Each pass starts from a fresh Filler board. A stripe shovel on (3, 3) blasts 6
                // distinct cells and an area shovel 24, and each uses one of the three bought.
                foreach (var (type, reach) in new[] { (BoosterType.SHOVEL_STRIPE, 6), (BoosterType.SHOVEL_AREA, 24) })
                {
                    Fill(Filler());
                    HashSet<(int, int)> hits = BlastRecord();
                    controller.SetActiveBooster(type);
                    controller.UseActiveBooster(At(3, 3));
                    game.Run("frames 40");
                    Settle(game);
                    Assert.Equal(reach, hits.Count);
                    Assert.Equal(2, Project<PlayerBoosterDataMutator>().GetBoosterAmount(type));
                }
            }
        }

        [Fact]
        public void OutOfMovesAnAdPlaysOnAndBackInTheLevelAsksToQuitWhichLosesALife()
        {
            using (var game = Play(Level("\"moves\": 1", "{ \"tile\": \"Orange\", \"count\": 6 }")))
            {
                // Marking play-on as already used makes the offer show PlayOnAds but no plain
                // PlayOn line. Watching the ad gives 5 moves, adds no bomb and stamps
                // lastPlayOnAds.
                Project<PlayerStateDataMutator>().SetEverPlayOn(true);
                Tap(game, 2, 0);
                Tap(game, 2, 1);
                Settle(game);
                string offer = game.Run("frames 60", "show " + Ui + "OutOfMoves");
                Assert.Contains("PlayOnAds", offer);
                Assert.DoesNotContain("PlayOn\n", offer);
                game.Run("click " + Ui + "OutOfMoves/PlayOnAds", "frames 60");
                Settle(game);
                Assert.Equal(5, GameRule.Instance.currentProgress);
                Assert.Equal(0, Bombs());
                Assert.True(Project<PlayerStateData>().lastPlayOnAds.Value > 0);
                Assert.Equal(GameState.ON_PLAYER_CHOOSE, GameController.Instance.currentGameState);

                // Escape, then the settings Quit, opens the quit dialog. A second Escape closes it
                // and play goes on. Confirming Quit leaves 4 lives and returns to the
                // 04-Environment scene.
                game.Run("frames 60", "key Escape", "click " + Ui + "Game/Settings/Quit", "frames 60");
                Assert.Contains("Quit the level? It counts as lost.", game.Run("show " + Ui + "Quit"));
                game.Run("key Escape", "frames 60");
                Assert.Equal(EnumState.MatchThree_InGame, UiState);
                game.Run("click " + Ui + "Game/Settings/Quit", "frames 60", "click " + Ui + "Quit/Quit", "frames 300");
                Assert.Equal(4, Project<LifeSystem>().CurrentLife(LifeSystem.PlayerLifeId));
                Assert.Empty(Engine.Errors);
                Assert.Equal("04-Environment", SceneManager.GetActiveScene().name);
            }
        }

        [Fact]
        public void PlayingOnIsFreeOnceThenCosts900Then1900EachTimeAndHandsOnItsBombs()
        {
            using (var game = Play(Level("\"moves\": 5", "{ \"tile\": \"Orange\", \"count\": 50 }")))
            {
                Project<PlayerStateDataMutator>().AddCoin(3000);
                // Each tuple is the cost shown, the bombs handed on and the coins left. The first
                // play-on is free, then 900 (3000 to 2100), then 1900 with two bombs (2100 to
                // 200). Every play-on sets the moves back to 5.
                foreach (var (cost, bombs, coins) in new[] { ("FREE", 1, 3000), ("900", 1, 2100), ("1900", 2, 200) })
                {
                    RunOutOfMoves(game);
                    Assert.Contains("Cost \"" + cost + "\"", game.Run("show " + Ui + "OutOfMoves/PlayOn"));
                    // Splitting the shown text on "Booster(Clone)" gives one more piece than there
                    // are boosters, hence the minus one.
                    Assert.Equal(bombs, game.Run("show " + Ui + "OutOfMoves/Boosters").Split("Booster(Clone)").Length - 1);
                    int before = Bombs();
                    game.Run("click " + Ui + "OutOfMoves/PlayOn");
                    Assert.Equal(before + bombs, Bombs());
                    Assert.Equal(coins, (int)Project<PlayerStateData>().coin.Value);
                    Assert.Equal(5, GameRule.Instance.currentProgress);
                    Settle(game);
                    game.Run("frames 60");
                }
                // A fourth run-out still asks 1900, but 200 coins are too few. The click goes to
                // the shop and the moves stay at 0.
                RunOutOfMoves(game);
                Assert.Contains("Cost \"1900\"", game.Run("show " + Ui + "OutOfMoves/PlayOn"));
                game.Run("click " + Ui + "OutOfMoves/PlayOn", "frames 60");
                Assert.Equal(EnumState.IAP_Shop, UiState);
                Assert.Equal(0, GameRule.Instance.currentProgress);
            }
        }

        [Fact]
        public void OnAWinTheMovesLeftBecomeBonusBombsThatGoOffAndPayBonusCoins()
        {
            using (var game = Play(Level("\"moves\": 25", "{ \"tile\": \"Orange\", \"count\": 3 }")))
            {
                int bonusBombs = 0, coins = 0;
                // Counts the bombs that the bonus rule despawns and sums the coins of every bonus
                // coin spawned.
                Scene<MatchThreeSignal.BombDespawnedSignal>().Listen((type, source) => bonusBombs += source == AnalyticsConst.BombSource.BONUS_RULE ? 1 : 0);
                Scene<MatchThreeSignal.BonusCoinSpawnedSignal>().Listen((coin, where) => coins += coin);
                Tap(game, 2, 0);
                Tap(game, 2, 1);
                // After 120 frames the board is idle with 1 to 23 moves left. Once it settles the
                // level is won: the 24 moves left after the one played became bonus bombs and all
                // went off. WinSystem's bonus matches the coins spawned, and the balance is 50
                // plus that bonus.
                game.Run("frames 120");
                Assert.Equal(GameState.ON_IDLE_0, GameController.Instance.currentGameState);
                Assert.InRange(GameRule.Instance.currentProgress, 1, 23);
                Settle(game);
                Assert.Equal(GameState.ON_WIN, GameController.Instance.currentGameState);
                Assert.Equal(0, GameRule.Instance.currentProgress);
                Assert.Equal(24, bonusBombs);
                Assert.Equal(0, Bombs());
                Assert.Equal(coins, Scene<WinSystem>().bonusCoin);
                Assert.Equal(50 + coins, (int)Project<PlayerStateData>().coin.Value);
                Assert.Contains("Bonus \"+" + coins + "\"", game.Run("frames 120", "show " + Ui + "Game"));
                Assert.Contains("Level complete!", game.Run("show " + Ui + "Result"));
            }
            // A timed level: the area bomb placed at (5, 5) before the winning swap is set off
            // too, and the bonus is 1 or 2 coins.
            using (var game = Play(Level("\"time\": 30", "{ \"tile\": \"Orange\", \"count\": 3 }")))
            {
                Bomb(5, 5, ExplosiveType.AREA);
                Tap(game, 2, 0);
                Tap(game, 2, 1);
                Settle(game);
                Assert.Equal(GameState.ON_WIN, GameController.Instance.currentGameState);
                Assert.Equal(0, Bombs());
                Assert.InRange(Scene<WinSystem>().bonusCoin, 1, 2);
            }
        }
    }
}
