/*
 * Tests the specials of match-three by building boards with the MatchThreeTests helpers (Play,
 * Level, Tap, Settle, Fill). The checks cover which bomb a line of four, a line of five and an L
 * make; which cells each bomb and each pair of bombs clears; when the hint shows; and the combo
 * text and goal counters. The helpers here read a level from resources, look up tiles and tile
 * kinds, and plant bombs straight onto the board. Cells cleared by blasts are recorded through the
 * tile-despawned signal. A record only collects despawns signalled after it was made, so it must
 * be made before the blast it should see.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Fentaza.Dreamscapes;
using Fentaza.Dreamscapes.Utility;
using UnityEngine;
using Xunit;
using static Game.Tests.MatchThreeTests;
using static Game.Tests.PlayerHarness;

namespace Game.Tests
{
    /// <summary>J7 special bombs, J9 the hint, J13 combo text and goal panel; then each bomb's reach and each combo.</summary>
    public class SpecialTests
    {
        internal static string LevelFile(string id)
        {
            // Reads Data/Hashed-Levels/<id>.json under the resources path as raw text, which Play
            // takes as the level.
            return File.ReadAllText(Path.Combine(Engine.ResourcesPath, "Data", "Hashed-Levels", id + ".json"));
        }

        /// <summary>
        /// Takes column first, then row, matching the order Tap uses.
        /// </summary>
        internal static Tile At(int column, int row) { return Scene<MatchThreeBoard>().GetTileOn(column, row); }

        internal static TileData Kind(string id) { return TileDataCenter.Instance.GetData<TileData>(id); }

        /// <summary>Turns the tile at the cell into a bomb of the kind and colour where it stands.</summary>
        internal static ExplosiveTile Bomb(int column, int row, ExplosiveType type, string color = "Red", StripeDirection direction = StripeDirection.HORIZONTAL)
        {
            // The tile's current piece is despawned first, then the tile turns into an explosive
            // built from the MatchThreeAssets data for the type. The SmartBomb names this tile as
            // the chosen one.
            Tile tile = At(column, row);
            tile.DespawnTileOnly();
            ExplosiveTile bomb = tile.TurnToNewExplosive(Scene<MatchThreeAssets>().GetExplosiveData(type), new SmartBomb { chosenTile = tile });
            bomb.SetColorTile(Kind(color));
            (bomb as StripeExplosiveTile)?.SetDirection(direction);
            return bomb;
        }

        /// <summary>The cells whose tiles blasts clear from now on.</summary>
        internal static HashSet<(int, int)> BlastRecord()
        {
            var hits = new HashSet<(int, int)>();
            Scene<MatchThreeSignal.TileDespawnedSignal>().Listen((tile, despawner) =>
            {
                // Only despawns caused by an ExplosiveTileEntityData count, so tiles cleared by
                // ordinary matches in a cascade are left out. A bomb despawned with a null
                // despawner is not recorded either. The set keeps each cell once.
                if (despawner is ExplosiveTileEntityData) hits.Add((tile.column, tile.row));
            });
            return hits;
        }

        static IEnumerable<(int, int)> Cells(Func<int, int, bool> where)
        {
            // Walks all 49 cells of a 7 by 7 board, columns and rows 0 to 6, and keeps those the
            // predicate accepts. For example, r == 3 && c != 3 yields the six other cells of row
            // 3.
            return Enumerable.Range(0, 7).SelectMany(c => Enumerable.Range(0, 7).Select(r => (c, r))).Where(cell => where(cell.Item1, cell.Item2));
        }

        [Fact]
        public void LinesOfFourAndFiveAndAnLMakeTheirBombsAndABombWillNotSwapWithAnIcedTile()
        {
            // The Specials level is laid out so that each swap below forms one shape: a line of
            // five gives the rainbow at (4, 0), an L gives the green area bomb, and a line of four
            // gives the vertical red stripe.
            using (var game = Play(LevelFile("Specials")))
            {
                Tap(game, 4, 1);
                Tap(game, 4, 0);
                Settle(game);
                Assert.Equal(ExplosiveType.RAINBOW, Assert.IsType<ExplosiveTile>(At(4, 0)).ExplosiveData.explosiveType);

                Tap(game, 0, 5);
                Tap(game, 0, 4);
                Settle(game);
                var area = Assert.IsType<ExplosiveTile>(At(0, 4));
                Assert.Equal(ExplosiveType.AREA, area.ExplosiveData.explosiveType);
                Assert.Equal("Green", area.tileData.TileId);

                Tap(game, 2, 5);
                Tap(game, 2, 6);
                Settle(game);
                var stripe = Assert.IsType<StripeExplosiveTile>(At(2, 6));
                Assert.Equal(StripeDirection.VERTICAL, stripe.StripeDirection);
                Assert.Equal("Red", stripe.tileData.TileId);
                Assert.Contains("Down [Bombs/Stripe Down]", game.Run("show Tiles/Tile 2,6"));

                // Per the test's name, the tile at (6, 5) is iced. The stripe is expected to stay
                // in place and the game to wait for the player again, with the progress at 22.
                Tap(game, 5, 5);
                Tap(game, 6, 5);
                game.Run("frames 30");
                Assert.IsType<StripeExplosiveTile>(At(5, 5));
                Assert.Equal(GameState.ON_PLAYER_CHOOSE, GameController.Instance.currentGameState);
                Assert.Equal(22, GameRule.Instance.currentProgress);
                Assert.Empty(Engine.Errors);
            }
        }

        [Fact]
        public void EachBombAndEachPairOfBombsClearsItsReach()
        {
            // Fifty moves and a goal of fifty Orange tiles keep the level running through all
            // eight cases.
            using (var game = Play(Level("\"moves\": 50", "{ \"tile\": \"Orange\", \"count\": 50 }")))
            {
                string[] filler = Filler();
                // Filler rows are indexed by row, then column; Kinds maps each letter to its tile
                // id.
                string ColorAt(int c, int r) => Kinds[filler[r][c]];
                // Each case pairs a setup with the cells its blasts should clear. A single bomb is
                // despawned with a null despawner, so its own cell is never recorded. Example: the
                // stripe pair expects all of column 3 and row 4 without (3, 3) and (3, 4), which
                // is 5 + 6 = 11 cells. The single area bomb expects a diamond of radius 3 around
                // (3, 3): 4 + 8 + 12 = 24 cells. Two rainbows expect every cell but the two bombs:
                // 47.
                var cases = new (Action setUp, IEnumerable<(int, int)> reach)[]
                {
                    (() => Bomb(3, 3, ExplosiveType.STRIPE).Despawn(null, false), Cells((c, r) => r == 3 && c != 3)),
                    (() => Bomb(3, 3, ExplosiveType.STRIPE, "Red", StripeDirection.VERTICAL).Despawn(null, false), Cells((c, r) => c == 3 && r != 3)),
                    (() => Bomb(3, 3, ExplosiveType.AREA).Despawn(null, false), Cells((c, r) => Math.Abs(c - 3) + Math.Abs(r - 3) is > 0 and <= 3)),
                    (() => { Bomb(3, 3, ExplosiveType.STRIPE); Bomb(3, 4, ExplosiveType.STRIPE); Tap(game, 3, 3); Tap(game, 3, 4); },
                        Cells((c, r) => (r == 4 || c == 3) && r != 3 && (c, r) != (3, 4))),
                    (() => { Bomb(3, 3, ExplosiveType.STRIPE); Bomb(3, 4, ExplosiveType.AREA); Tap(game, 3, 4); Tap(game, 3, 3); },
                        Cells((c, r) => (Math.Abs(r - 4) <= 1 || Math.Abs(c - 3) <= 1) && (c, r) != (3, 4) && (c, r) != (3, 3))),
                    (() => { Bomb(3, 3, ExplosiveType.AREA); Bomb(3, 4, ExplosiveType.AREA); Tap(game, 3, 3); Tap(game, 3, 4); },
                        Cells((c, r) => Math.Abs(c - 3) + Math.Abs(r - 4) is > 0 and <= 4 && (c, r) != (3, 3))),
                    (() => { Bomb(3, 3, ExplosiveType.RAINBOW); Tap(game, 3, 3); Tap(game, 3, 4); },
                        Cells((c, r) => (c, r) == (3, 3) || (ColorAt(c, r) == ColorAt(3, 4) && (c, r) != (3, 4)))),
                    (() => { Bomb(3, 3, ExplosiveType.RAINBOW); Bomb(3, 4, ExplosiveType.RAINBOW); Tap(game, 3, 3); Tap(game, 3, 4); },
                        Cells((c, r) => (c, r) != (3, 3) && (c, r) != (3, 4))),
                };
                foreach (var (setUp, reach) in cases)
                {
                    // Between cases, any bomb left on the board turns back into a plain Red tile
                    // and the filler is laid again, so every case starts from the same layout.
                    Scene<MatchThreeBoard>().ExecuteActionOnAllTile(tile =>
                    {
                        if (tile.IsExplosive) { tile.DespawnTileOnly(); tile.ChangeToTile(Kind("Red")); }
                    });
                    Fill(filler);
                    // The record is made after the reset, so only the case's own blasts are
                    // counted.
                    HashSet<(int, int)> hits = BlastRecord();
                    setUp();
                    Settle(game);
                    // Both sides are sorted, so the comparison does not depend on the order in
                    // which blasts fire.
                    Assert.Equal(reach.OrderBy(cell => cell), hits.OrderBy(cell => cell));
                }

                // A rainbow swapped with a stripe of the colour at (4, 4) should turn every other
                // tile of that colour into a stripe. The count of spawned bombs therefore equals
                // the count of that colour's cells, leaving out the two bomb cells.
                Fill(filler);
                var spawned = new List<Tile>();
                Scene<MatchThreeSignal.ExplosiveTileSpawnedSignal>().Listen(spawned.Add);
                Bomb(3, 3, ExplosiveType.RAINBOW);
                Bomb(3, 4, ExplosiveType.STRIPE, ColorAt(4, 4));
                Tap(game, 3, 3);
                Tap(game, 3, 4);
                Settle(game);
                Assert.Equal(Cells((c, r) => ColorAt(c, r) == ColorAt(4, 4) && (c, r) != (3, 3) && (c, r) != (3, 4)).Count(), spawned.Count);
                Assert.All(spawned, bomb => Assert.IsType<StripeExplosiveTile>(bomb));
                Assert.Empty(Engine.Errors);
            }
        }

        [Fact]
        public void TheHintMarksAWorkingMoveAfterFiveIdleSecondsAndAMoveClearsIt()
        {
            using (var game = Play(Level("\"moves\": 5", "{ \"tile\": \"Orange\", \"count\": 50 }")))
            {
                // No hint is shown at 240 idle frames, but one is by 320, which brackets the idle
                // delay the test's name gives.
                game.Run("frames 240");
                Assert.DoesNotContain("Hint", game.Run("show SolutionTracker"));
                game.Run("frames 80");
                string hint = game.Run("show SolutionTracker");
                Assert.Contains("Hint [Effects/Hint] at 420,1320", hint);
                Assert.Contains("Hint Pair [Effects/Hint] at 420,1200", hint);

                // This swap does not clear the hint: 30 frames later the hint pair is still shown.
                Tap(game, 0, 1);
                Tap(game, 1, 1);
                Assert.Contains("Hint Pair", game.Run("frames 30", "show SolutionTracker"));

                // The hinted pair is column 2, rows 0 and 1; playing it removes the hint.
                Tap(game, 2, 0);
                Tap(game, 2, 1);
                Assert.DoesNotContain("Hint", game.Run("show SolutionTracker"));
            }
        }

        [Fact]
        public void ACascadeShowsTheComboTextAndClearedItemsFlyToTheirGoalPanel()
        {
            using (var game = Play(Level("\"moves\": 5", "{ \"tile\": \"Red\", \"count\": 9 }, { \"tile\": \"Yellow\", \"count\": 9 }")))
            {
                // The pattern needs two goals reading 9; (.|\n)* lets the match span the lines
                // between them.
                Assert.Matches("Left \"9\"(.|\n)*Left \"9\"", game.Run("frames 30", "show SceneContext/UI(Clone)/MatchThree(Clone)/Game/Goals"));
                Fill(new[] { "RBBRYPB", "YYGRYYG", "RPPBPRB", "YYBYRYY", "RBYYPGG", "RRPGRPY", "GPRRBRP" });
                Tap(game, 2, 3);
                Tap(game, 3, 3);
                game.Run("frames 20");
                // Twenty frames in, the pop effect exists but goal [1] still reads 9, so the
                // counter has not yet dropped while the cleared items fly to it.
                Assert.Contains("Goal Pop(Clone)", game.Run("show Effects"));
                Assert.Contains("Left \"9\"", game.Run("show SceneContext/UI(Clone)/MatchThree(Clone)/Game/Goals/Goal(Clone)[1]"));
                Settle(game);
                // The combo count picks the text: 2 gives "Sweet!", 3 "Great!", 4 "Amazing!". The
                // range check keeps the array index valid.
                Assert.InRange(Data.solutionComboCount, 2, 4);
                Assert.Contains("\"" + new[] { "Sweet!", "Great!", "Amazing!" }[Data.solutionComboCount - 2] + "\"", game.Run("show Effects"));
                for (int goal = 0; goal < 2; goal++)
                {
                    Assert.True(Data.goalProgresses[goal].progress >= 3);
                    // Each counter reads 9 minus its progress; for example, progress 4 must show
                    // Left "5".
                    Assert.Contains("Left \"" + (9 - Data.goalProgresses[goal].progress) + "\"", game.Run("show SceneContext/UI(Clone)/MatchThree(Clone)/Game/Goals/Goal(Clone)[" + goal + "]"));
                }
            }
        }
    }
}
