/*
 * Tests the board elements by playing levels through a PlayerHarness. First it loads two level
 * files and checks where their elements sit in the harness's "show" text. Then each element gets
 * its own small 5 x 5 board built by PlayBoard, which writes the level JSON itself. Match drives a
 * turn without taps by writing Red over three cells in a line and running the board until it
 * settles. Chocolates scans the board for chocolate tiles. Each assertion reads scene objects and
 * goal progress only after a settle, so every step depends on the one before it having finished.
 */
using System.Collections.Generic;
using System.Linq;
using Fentaza.Dreamscapes;
using Fentaza.Dreamscapes.Utility;
using UnityEngine;
using Xunit;
using static Game.Tests.MatchThreeTests;
using static Game.Tests.SpecialTests;
using static Game.Tests.PlayerHarness;

namespace Game.Tests
{
    /// <summary>J8 board elements from the level files; then each element's rule.</summary>
    public class BoardElementTests
    {
        /// <summary>
        /// A 5 x 5 level of five kinds where no two neighbours are alike but for Blue at (4, 3), which leaves a move (so
        /// the board is not reshuffled), with the cells and elements given.
        /// </summary>
        internal static PlayerHarness PlayBoard(Dictionary<(int, int), char> cells, string elements, string goals)
        {
            // TryAdd keeps any tile the caller already gave for (4, 3); only when that cell is
            // free is the Blue placed there.
            cells.TryAdd((4, 3), 'B');
            // Cells the caller does not give take "RGBYP"[(c + 2 * r) % 5]. Row 0 reads RGBYP and
            // each row below is shifted two places, so (0, 1) is B, and (4, 3) would be R without
            // the Blue above. Side neighbours are one step apart and vertical ones two, so no two
            // alike touch. The rows are joined with "\", \"" so that they sit inside the JSON
            // board array opened on the next line.
            string rows = string.Join("\", \"", Enumerable.Range(0, 5).Select(r => new string(Enumerable.Range(0, 5)
                .Select(c => cells.TryGetValue((c, r), out char cell) ? cell : "RGBYP"[(c + 2 * r) % 5]).ToArray())));
            // The letters C and K map to Chocolate and Clover. The caller's elements and goals
            // strings are spliced in as they are, so they must be valid JSON fragments: an empty
            // string gives an empty array.
            PlayerHarness game = Play("{ \"moves\": 20, \"tiles\": [\"Red\", \"Green\", \"Blue\", \"Yellow\", \"Purple\"], \"kinds\": { \"C\": \"Chocolate\", \"K\": \"Clover\" }, \"board\": [\""
                + rows + "\"], \"elements\": [" + elements + "], \"goals\": [" + goals + "] }");
            // Two frames run before the game is handed back, so callers act on a board that has
            // already started.
            game.Run("frames 2");
            return game;
        }

        /// <summary>Makes the cells' tiles Red, as a match the player made would, and lets the board resolve it.</summary>
        static void Match(PlayerHarness game, params (int, int)[] cells)
        {
            // The callers pass three cells in a line, so writing one kind over all of them makes a
            // match wherever they lie. AnimateTime and Settle then let the board clear the match
            // and refill before the caller checks anything.
            foreach (var (c, r) in cells) At(c, r).SetTileData(Kind("Red"));
            Scene<MatchThreeRunningSystem>().AnimateTime();
            Settle(game);
        }

        static List<(int, int)> Chocolates()
        {
            var found = new List<(int, int)>();
            // Cells are collected in the order the board visits its tiles, and the level-file test
            // compares this list against an exact sequence.
            Scene<MatchThreeBoard>().ExecuteActionOnAllTile(tile => { if (tile is ChocolateTile) found.Add((tile.column, tile.row)); });
            return found;
        }

        [Fact]
        public void TheElementLevelsLayTheirElementsAndEachActsOnTheTurnsPlayed()
        {
            using (var game = Play(LevelFile("Elements")))
            {
                // The "show" text gives each object as name [prefab path] at x,y. These asserts
                // pin the elements by that text, so moving an element in the level file changes
                // the expected positions.
                string board = game.Run("frames 30", "show");
                Assert.Contains("Clover Receiver(Clone) [Board/Clover Receiver] at 780,600", board);
                Assert.Contains("Color Switcher(Clone) [Board/Color Switcher] at 540,960", board);
                Assert.Contains("Front [Board/Ice 2] at 420,1080", board);
                Assert.Contains("Frame [Tiles/Clover] at 780,1320", board);
                Assert.Equal(new[] { (0, 6), (1, 6) }, Chocolates());

                // Plays the best swap the solution checker finds by tapping its two tiles. After
                // the board settles, one chocolate has spread (two become three), the third goal's
                // target reads 3, and currentProgress reads 19.
                SwapTilePair pair = Scene<SolutionCheckerSystem>().GetBestSwapTile();
                Tap(game, pair.tile1.column, pair.tile1.row);
                Tap(game, pair.tile2.column, pair.tile2.row);
                Settle(game);
                Assert.Equal(3, Chocolates().Count);
                Assert.Equal(3, Data.goalProgresses[2].Target);
                Assert.Equal(19, GameRule.Instance.currentProgress);
            }
            using (var game = Play(LevelFile("Streams")))
            {
                string board = game.Run("frames 30", "show");
                Assert.Contains("Teleporter", board);
                Assert.Contains("Gnome(Clone) [Board/Gnome Lying] at 360,960", board);
                Assert.Contains("Lotus(Clone)[1] [Board/Lotus] at 420,960", board);
                Assert.Contains("Exit [Board/Wayout] at 540,600", board);
                Assert.Contains("leftBorder [Border/leftBorder] at 180,1200", board);
                // In the Streams level, tapping (0, 0) leaves that cell with no tile,
                // currentProgress stays at 20, and no engine error is logged.
                Tap(game, 0, 0);
                Assert.Null(Scene<MatchThreeBoard>()[0][0].tile);
                Assert.Equal(20, GameRule.Instance.currentProgress);
                Assert.Empty(Engine.Errors);
            }
        }

        [Fact]
        public void ChocolateSpreadsAfterATurnUnlessAMatchNextToItClearsOne()
        {
            // Chocolate starts in the corners (0, 4) and (4, 0), and the only goal is clearing
            // chocolate.
            using (var game = PlayBoard(new Dictionary<(int, int), char> { { (0, 4), 'C' }, { (4, 0), 'C' } }, "", "{ \"tile\": \"Chocolate\", \"type\": \"CLEAR_TILE\" }"))
            {
                // This match in the middle row touches no chocolate, so one spreads at the end of
                // the turn: there are now three chocolates, and the goal's target follows the
                // count to 3.
                Match(game, (1, 2), (2, 2), (3, 2));
                List<(int, int)> spread = Chocolates();
                Assert.Equal(3, spread.Count);
                Assert.Equal(3, Data.goalProgresses[0].Target);

                (int c, int r) next = spread.Contains((1, 4)) ? (0, 3) : (1, 4);
                Match(game, next, (next.c, next.r - 1), (next.c, next.r - 2));
                List<(int, int)> left = Chocolates();
                Assert.DoesNotContain((0, 4), left);
                Assert.Subset(new HashSet<(int, int)>(spread), new HashSet<(int, int)>(left));
                Assert.Equal(3 - left.Count, Data.goalProgresses[0].progress);
            }
        }

        [Fact]
        public void ACloverThatNoBlastClearsFallsToItsReceiverOrThroughAnExitAndCounts()
        {
            // The test runs once with a Clover Receiver and once with a Wayout exit, both at (2,
            // 4) in the Clover's column; the Clover itself starts at (2, 0).
            foreach (string element in new[] { "{ \"kind\": \"Clover Receiver\", \"col\": 2, \"row\": 4 }", "{ \"data\": \"GridEntityData\", \"kind\": \"Wayout\", \"col\": 2, \"row\": 4 }" })
            {
                using (var game = PlayBoard(new Dictionary<(int, int), char> { { (2, 0), 'K' } }, element, "{ \"tile\": \"Clover\", \"count\": 2 }"))
                {
                    // A vertical stripe at (2, 2) is set off in the Clover's column. Either way
                    // the Clover is counted once (progress 1), the pool expects no more tiles, the
                    // player gets the turn back, and no Clover is left on the board.
                    Bomb(2, 2, ExplosiveType.STRIPE, "Red", StripeDirection.VERTICAL).Despawn(null, false);
                    Settle(game);
                    Assert.Equal(1, Data.goalProgresses[0].progress);
                    Assert.Equal(0, Scene<BoardPool>().expectedTileCount);
                    Assert.Equal(GameState.ON_PLAYER_CHOOSE, GameController.Instance.currentGameState);
                    Assert.DoesNotContain(Scene<MatchThreeBoard>().SelectMany(column => column), grid => grid.HasTile() && grid.tile.tileData == Kind("Clover"));
                }
            }
        }

        [Fact]
        public void AColorSwitcherRecoloursItsTileAtTheEndOfEachTurnABombKeepingItsKind()
        {
            using (var game = PlayBoard(new Dictionary<(int, int), char>(), "{ \"kind\": \"Color Switcher\", \"col\": 2, \"row\": 2 }", "{ \"tile\": \"Red\", \"count\": 50 }"))
            {
                var colors = new List<TileData>();
                // Records the kind at (2, 2) each time the state becomes ON_IDLE_0 or
                // ON_ANIMATION. The last two records straddle the switch at the end of the turn,
                // so they must differ.
                Scene<GameStateSignal>().Listen(state => { if (state == GameState.ON_IDLE_0 || state == GameState.ON_ANIMATION) colors.Add(At(2, 2).tileData); });
                Match(game, (0, 0), (1, 0), (2, 0));
                int switched = colors.Count - 1;
                Assert.NotEqual(colors[switched - 1], colors[switched]);

                // With a Green stripe bomb on the switcher, the next turn keeps it a
                // StripeExplosiveTile but changes its colour.
                Bomb(2, 2, ExplosiveType.STRIPE, "Green");
                Match(game, (0, 0), (1, 0), (2, 0));
                Assert.IsType<StripeExplosiveTile>(At(2, 2));
                Assert.NotEqual(Kind("Green"), At(2, 2).tileData);
            }
        }

        [Fact]
        public void CellsBelowAnIcedTileAreFilledByTilesSlidingInDiagonallyAndARainbowPassesTheIcedTileBy()
        {
            // Ice sits on the tile at (2, 1). Matching the three cells under it must leave that
            // same tile in place, with every cell filled and no tile moving, so the gap was
            // refilled from the sides.
            using (var game = PlayBoard(new Dictionary<(int, int), char>(), "{ \"data\": \"TileDecorationEntityData\", \"kind\": \"Ice\", \"col\": 2, \"row\": 1 }", "{ \"tile\": \"Red\", \"count\": 50 }"))
            {
                Tile iced = At(2, 1);
                Match(game, (2, 2), (2, 3), (2, 4));
                Assert.Same(iced, At(2, 1));
                Assert.All(Scene<MatchThreeBoard>().SelectMany(column => column), grid => Assert.True(grid.HasTile() && !grid.tile.IsMoving));
                Assert.Equal(GameState.ON_PLAYER_CHOOSE, GameController.Instance.currentGameState);

                // Lays the first five Filler rows, cut to five columns, over the board. It then
                // swaps a rainbow at (0, 0) with a Purple stripe at (1, 0), listening for each
                // explosive tile the swap spawns.
                Fill(Filler().Take(5).Select(row => row.Substring(0, 5)).ToArray());
                var spawned = new List<Tile>();
                Scene<MatchThreeSignal.ExplosiveTileSpawnedSignal>().Listen(spawned.Add);
                Bomb(0, 0, ExplosiveType.RAINBOW);
                Bomb(1, 0, ExplosiveType.STRIPE, "Purple");
                Tap(game, 0, 0);
                Tap(game, 1, 0);
                Settle(game);
                // The spawned cells, sorted, must be exactly these four, and the iced cell (2, 1)
                // is not among them.
                Assert.Equal(new[] { (0, 2), (1, 4), (3, 3), (4, 0) }, spawned.Select(tile => (tile.column, tile.row)).OrderBy(cell => cell));
            }
        }

        [Fact]
        public void ATeleporterRefillsItsFarCellWithTheTileOnItsNearCell()
        {
            using (var game = PlayBoard(new Dictionary<(int, int), char>(), "{ \"data\": \"TeleporterData\", \"kind\": \"Teleporter\", \"col\": 0, \"row\": 4, \"spawnerColumn\": 4, \"spawnerRow\": 0 }", "{ \"tile\": \"Red\", \"count\": 50 }"))
            {
                Tile sent = At(0, 4);
                // Despawning the tile on the far cell (4, 0) empties it. After the board settles,
                // the very tile that sat on the near cell (0, 4) is at (4, 0) at full scale, and
                // (0, 4) has been refilled.
                At(4, 0).Despawn(null, true);
                Scene<MatchThreeRunningSystem>().AnimateTime();
                Settle(game);
                Assert.Same(sent, At(4, 0));
                Assert.Equal(Vector3.one, sent.transform.localScale);
                Assert.NotNull(At(0, 4));
            }
        }

        [Fact]
        public void LotusBreaksInTwoLayersAndFreesTheGnomeOnItWhileIceOverATileTakesAHitALayer()
        {
            // Two lotus cells lie under a two-wide gnome spanning (1, 2) and (2, 2), and ice with
            // two hit points covers the tile at (4, 0). The goals are, in order, lotus, gnome and
            // ice.
            string elements = "{ \"data\": \"GridDecorationEntityData\", \"kind\": \"Lotus\", \"col\": 1, \"row\": 2 }, { \"data\": \"GridDecorationEntityData\", \"kind\": \"Lotus\", \"col\": 2, \"row\": 2 },"
                + " { \"data\": \"GnomeEntityData\", \"kind\": \"Gnome\", \"col\": 1, \"row\": 2, \"width\": 2 }, { \"data\": \"TileDecorationEntityData\", \"kind\": \"Ice\", \"col\": 4, \"row\": 0, \"Hp\": 2 }";
            using (var game = PlayBoard(new Dictionary<(int, int), char>(), elements, "{ \"tile\": \"Lotus\", \"count\": 2 }, { \"tile\": \"Gnome\", \"count\": 1 }, { \"tile\": \"Ice\", \"count\": 1 }"))
            {
                MatchThreeBoard board = Scene<MatchThreeBoard>();
                Tile iced = At(4, 0);
                // First hit: despawning the tiles on both lotus cells and the iced tile turns the
                // lotus at (1, 2) into a Lotus Bud and leaves one layer of ice. Only the lotus
                // goal moves, to 2.
                At(1, 2).Despawn(null, true);
                At(2, 2).Despawn(null, true);
                iced.Despawn(null, true);
                Assert.Equal("Lotus Bud", board[1][2].gridDecorationList.Single().gridDecorationData.name);
                Assert.Contains("Front [Board/Ice 1]", game.Run("show Tiles/Tile 4,0"));
                Assert.Equal(new[] { 2, 0, 0 }, Data.goalProgresses.Select(goal => goal.progress));

                // Second hit, on the cells themselves: both lotuses are gone and the ice leaves
                // its tile in place, so the gnome and ice goals each count once. The gnome is off
                // the board a frame later, and a third despawn clears the now bare tile at (4, 0).
                board[1][2].Despawn();
                board[2][2].Despawn();
                iced.Despawn(null, true);
                Assert.Empty(board[1][2].gridDecorationList);
                Assert.Empty(iced.tileDecorations);
                Assert.Same(iced, At(4, 0));
                Assert.Equal(new[] { 2, 1, 1 }, Data.goalProgresses.Select(goal => goal.progress));
                Assert.DoesNotContain("Gnome", game.Run("frames 1", "show Board"));
                iced.Despawn(null, true);
                Assert.Null(board[4][0].tile);
            }
        }
    }
}
