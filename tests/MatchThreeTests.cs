/*
 * Tests of the match-three scene, run through the in-process player harness. Play parses a level
 * text built by Level, stores it as the loadout, loads the scene and runs frames until Settle
 * finds the board waiting. Tests read the board through Rows, rewrite it through Fill, and act
 * through Tap, which turns a cell's world position into a screen tap command. The helpers resolve
 * shared static scene state through Project and Scene, so each test boots its own harness and
 * disposes it. The first test plays a whole level from home; the rest check line shapes, gravity
 * and refill, failed swaps, goals, move and time limits, reshuffle and unreadable level files.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Fentaza.Dreamscapes;
using Fentaza.Dreamscapes.UI;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Game.Tests.PlayerHarness;

namespace Game.Tests
{
    /// <summary>J6: playing a level; then the rules under it: matches, gravity and refill, swaps, goals, limits, reshuffle, level files.</summary>
    public class MatchThreeTests
    {
        /// <summary>
        /// A 7 x 7 board without a line whose only move is swapping (2,0) and (2,1), which lines up three Orange on row 0.
        /// </summary>
        internal static readonly string[] Board =
        {
            "OOBYPRG",
            "BYORGBY",
            "PRGBYPR",
            "GBYPRGB",
            "YPRGBYP",
            "RGBYPRG",
            "BYPRGBY",
        };

        /// <summary>
        /// Maps board initials to tile data names. Fill looks every row letter up here, so a letter
        /// outside these six keys throws KeyNotFoundException.
        /// </summary>
        internal static readonly Dictionary<char, string> Kinds = new Dictionary<char, string>
        {
            { 'R', "Red" }, { 'G', "Green" }, { 'B', "Blue" }, { 'Y', "Yellow" }, { 'P', "Purple" }, { 'O', "Orange" },
        };

        /// <summary>
        /// limit is a raw key and value such as "moves": 5, and goals is the raw inner text of the
        /// goals array; board defaults to Board. For example, Level("\"moves\": 5", "") gives {
        /// "moves": 5, "tiles": [...], "board": ["OOBYPRG", ...], "goals": [] }.
        /// </summary>
        internal static string Level(string limit, string goals, string[] board = null)
        {
            // Rows are joined with quote, comma, quote so that each becomes a JSON string; row
            // text is not escaped, so rows must hold no quotes or backslashes.
            return "{ " + limit + ", \"tiles\": [\"Red\", \"Green\", \"Blue\", \"Yellow\", \"Purple\", \"Orange\"], \"board\": [\""
                + string.Join("\", \"", board ?? Board) + "\"], \"goals\": [" + goals + "] }";
        }

        /// <summary>
        /// Resolved anew on each read; tests take Win and goalProgresses of the current level from
        /// it.
        /// </summary>
        internal static BookKeepingMatchThreeData Data { get { return Project<BookKeepingMatchThreeData>(); } }

        /// <summary>Boots the player (or takes the one booted) and opens 05-Match-Three on the level text, as the loadout would, up to the player's turn.</summary>
        internal static PlayerHarness Play(string level, PlayerHarness booted = null)
        {
            // Reuses a booted harness if one is given; either way the caller owns the result and
            // must dispose it.
            var game = booted ?? new PlayerHarness().Boot();
            // The parser returns null for unreadable text, as the last test shows, so a malformed
            // level string reaches LoadoutData as null.
            LevelGoalModel model = LevelGoalModelParser.ParseLevelGoalModel("test", level);
            // Set before the scene load, so the loadout is already in place when the scene starts.
            Project<BookKeepingMatchThreeLoadData>().currentLoadoutData = new LoadoutData(model);
            SceneManager.LoadScene("05-Match-Three");
            // SceneManager.LoadScene completes on a later frame, so one frame runs before Settle
            // reads the controller.
            game.Run("frames 1");
            Settle(game);
            return game;
        }

        /// <summary>Runs frames until the board waits for the player (or the level is over): through blasts, the end of the turn and the end bonus.</summary>
        internal static void Settle(PlayerHarness game)
        {
            // Any state outside this list, such as ON_PLAYER_CHOOSE, ON_WIN or ON_LOSE, ends the
            // wait.
            var busy = new[] { GameState.ON_ANIMATION, GameState.ON_EXPLODE, GameState.ON_IDLE_0, GameState.ON_FINISHING, GameState.ON_RESHUFFLE };
            // Also waits while the game has not started. The loop is capped at 300 passes of 10
            // frames, 3000 frames in all; if the board is still busy then, Settle returns quietly
            // and the caller's state asserts fail.
            for (int i = 0; i < 300 && (!GameController.Instance.gameStarted || busy.Contains(GameController.Instance.currentGameState)); i++)
                game.Run("frames 10");
        }

        internal static void Tap(PlayerHarness game, int column, int row)
        {
            // GetTilePosition gives the cell's world position, and the main camera projects it to
            // the screen pixels the tap command takes.
            Vector3 point = Camera.main.WorldToScreenPoint(Scene<MatchThreeSetting>().GetTilePosition(column, row));
            // Invariant culture keeps the decimal point a '.', such as 312.5 rather than 312,5,
            // whatever LANG the harness set.
            game.Run(string.Format(CultureInfo.InvariantCulture, "tap {0} {1}", point.x, point.y));
        }

        /// <summary>The board as rows of kind initials (' ' for an empty cell).</summary>
        internal static string[] Rows()
        {
            // The board is indexed column first, grids[c][r]; the height of column 0 is used as
            // the row count for every column.
            MatchThreeBoard grids = Scene<MatchThreeBoard>();
            // For each row r, reads the columns left to right, so Rows()[r][c] lines up with
            // Board[r][c] and with Fill's input.
            return Enumerable.Range(0, grids[0].Count)
                .Select(r => new string(grids.Select(column => column[r].HasTile() ? column[r].tile.tileData.TileId[0] : ' ').ToArray()))
                .ToArray();
        }

        /// <summary>7 x 7 rows of five kinds where no two neighbours are alike.</summary>
        internal static string[] Filler()
        {
            // The kind at (c, r) is "RGBYP"[(c + 2r) % 5]. Side neighbours differ by 1 mod 5 and
            // vertical ones by 2, so no line exists: row 0 is "RGBYPRG", row 1 "BYPRGBY".
            return Enumerable.Range(0, 7).Select(r => new string(Enumerable.Range(0, 7).Select(c => "RGBYP"[(c + 2 * r) % 5]).ToArray())).ToArray();
        }

        /// <summary>Turns the tiles into the kinds of the rows, where they stand.</summary>
        internal static void Fill(string[] rows)
        {
            // Only each tile's data changes; the same Tile objects stay in their cells. rows[r][c]
            // lands in grids[c][r], and cells past the given rows or columns are untouched.
            MatchThreeBoard grids = Scene<MatchThreeBoard>();
            for (int r = 0; r < rows.Length; r++)
                for (int c = 0; c < rows[r].Length; c++)
                    grids[c][r].tile.SetTileData(TileDataCenter.Instance.GetData<TileData>(Kinds[rows[r][c]]));
        }

        /// <summary>
        /// From a fresh save, the Escape key and the frame counts carry the home scene into the
        /// first level, which is then played with the solver's best move until it is won.
        /// </summary>
        [Fact]
        public void PlayingALevelFromHomeClearsLinesRefillsAndWinsTheLevel()
        {
            using (var game = new PlayerHarness().Boot())
            {
                SceneManager.LoadScene("04-Environment");
                game.Run("frames 60", "key Escape", "frames 340");
                Assert.Equal("05-Match-Three", SceneManager.GetActiveScene().name);
                Settle(game);
                Assert.Equal(GameState.ON_PLAYER_CHOOSE, GameController.Instance.currentGameState);
                // The opening board must be full and must hold no ready line.
                Assert.All(Rows(), row => Assert.DoesNotContain(' ', row));
                Assert.Empty(Scene<MatchThreeRunningSystem>().GetSolutions());

                // The 20-move cap ends a level that never finishes on the ON_WIN assert rather
                // than looping forever.
                int moves = 0;
                while (GameController.Instance.currentGameState == GameState.ON_PLAYER_CHOOSE && moves < 20)
                {
                    float left = GameRule.Instance.currentProgress;
                    SwapTilePair pair = Scene<SolutionCheckerSystem>().GetBestSwapTile();
                    Tap(game, pair.tile1.column, pair.tile1.row);
                    Tap(game, pair.tile2.column, pair.tile2.row);
                    Settle(game);
                    // Each move costs one from currentProgress, such as 5 to 4. The winning move
                    // ends with it at 0, after the end bonus that Settle waits through.
                    Assert.Equal(Data.Win ? 0 : left - 1, GameRule.Instance.currentProgress);
                    moves++;
                }
                Assert.Equal(GameState.ON_WIN, GameController.Instance.currentGameState);
                Assert.True(Data.goalProgresses.All(goal => goal.IsCompleted));
                // The fresh save's level advances to 2 after the win.
                Assert.Equal(2, (int)Project<PlayerStateData>().level.Value);
                Assert.Contains("Level complete!", game.Run("show"));

                // Continue on the result window returns to the home scene.
                game.Run("frames 60", "click SceneContext/UI(Clone)/MatchThree(Clone)/Result/Continue", "frames 300");
                Assert.Equal("04-Environment", SceneManager.GetActiveScene().name);
                Assert.Empty(Engine.Errors);
            }
        }

        /// <summary>
        /// A goal of 50 Orange with 5 moves keeps the level running while the board is rewritten.
        /// Each shape is painted Orange on Filler, and exactly one solution must hold exactly its
        /// cells: three across, four down, five across, then an L and a T of five cells, each
        /// counted as one solution and not two crossing lines.
        /// </summary>
        [Fact]
        public void MatchesAreLinesOfThreeOrMoreAcrossOrDownWithLAndTShapesAsOne()
        {
            using (var game = Play(Level("\"moves\": 5", "{ \"tile\": \"Orange\", \"count\": 50 }")))
            {
                var shapes = new[]
                {
                    new[] { (1, 1), (2, 1), (3, 1) },
                    new[] { (2, 1), (2, 2), (2, 3), (2, 4) },
                    new[] { (0, 5), (1, 5), (2, 5), (3, 5), (4, 5) },
                    new[] { (1, 1), (2, 1), (3, 1), (1, 2), (1, 3) },
                    new[] { (1, 1), (2, 1), (3, 1), (2, 2), (2, 3) },
                };
                foreach (var shape in shapes)
                {
                    string[] rows = Filler();
                    // Replaces column c of row r with 'O'; Filler has no Orange, so only the
                    // shape's cells are Orange.
                    foreach (var (c, r) in shape)
                        rows[r] = rows[r].Substring(0, c) + "O" + rows[r].Substring(c + 1);
                    Fill(rows);
                    // Read straight after Fill with no frames run, so the search sees the painted
                    // tiles before anything clears.
                    List<Solution> solutions = Scene<MatchThreeRunningSystem>().GetSolutions();
                    Assert.Single(solutions);
                    Assert.Equal(shape.Length, solutions[0].Count);
                    Assert.All(solutions[0], tile => Assert.Contains((tile.column, tile.row), shape));
                }
            }
        }

        /// <summary>
        /// Orange at (0,3) and (1,3), with the swap of (2,4) and (2,3), makes three across on row
        /// 3. The tile at (1,2) must then drop into (1,3), so lower row numbers sit higher on the
        /// board, and the board must refill to 49 tiles with no ready line.
        /// </summary>
        [Fact]
        public void ClearedTilesLetTheTilesAboveFallAndNewOnesDropIn()
        {
            using (var game = Play(Level("\"moves\": 5", "{ \"tile\": \"Orange\", \"count\": 50 }")))
            {
                string[] rows = Filler();
                foreach (var (c, r) in new[] { (0, 3), (1, 3), (2, 4), (5, 0), (6, 0), (4, 1) })
                    rows[r] = rows[r].Substring(0, c) + "O" + rows[r].Substring(c + 1);
                Fill(rows);
                MatchThreeBoard grids = Scene<MatchThreeBoard>();
                Tile above = grids[1][2].tile;
                Tap(game, 2, 4);
                Tap(game, 2, 3);
                Settle(game);

                Assert.Equal(GameState.ON_PLAYER_CHOOSE, GameController.Instance.currentGameState);
                Assert.Same(above, grids[1][3].tile);
                Assert.Equal(Scene<MatchThreeSetting>().GetTilePosition(1, 3), above.transform.position);
                Assert.All(Rows(), row => Assert.DoesNotContain(' ', row));
                // 49 is 7 x 7: every cell holds a counted tile.
                Assert.Equal(49, Scene<BoardPool>().onBoardTileCount.Values.Sum());
                Assert.Empty(Scene<MatchThreeRunningSystem>().GetSolutions());
            }
        }

        /// <summary>
        /// Columns 3 and 4 of row 3 hold Purple and Red; swapping them makes no line, so the board
        /// returns to Board and all 5 moves remain.
        /// </summary>
        [Fact]
        public void ASwapThatMakesNoLineSwapsBackAndCostsNoMove()
        {
            using (var game = Play(Level("\"moves\": 5", "{ \"tile\": \"Orange\", \"count\": 50 }")))
            {
                Tap(game, 3, 3);
                Tap(game, 4, 3);
                game.Run("frames 60");
                Assert.Equal(Board, Rows());
                Assert.Equal(5, GameRule.Instance.currentProgress);
                Assert.Equal(GameState.ON_PLAYER_CHOOSE, GameController.Instance.currentGameState);
            }
        }

        [Fact]
        public void GoalsCountTheirKindOnlyAndClearTileTargetsGrowWithTilesDealt()
        {
            // The Purple CLEAR_TILE goal has no count; its target starts as the 8 Purple on Board.
            using (var game = Play(Level("\"moves\": 5", "{ \"tile\": \"Orange\", \"count\": 4 }, { \"tile\": \"Purple\", \"type\": \"CLEAR_TILE\" }")))
            {
                GoalProgress orange = Data.goalProgresses[0], purple = Data.goalProgresses[1];
                Assert.Equal(Board.Sum(row => row.Count(cell => cell == 'P')), purple.Target);
                // The swap lines up three Orange on row 0, so the Orange goal stands at 3 of 4.
                Tap(game, 2, 0);
                Tap(game, 2, 1);
                Settle(game);

                Assert.Equal(3, orange.progress);
                Assert.False(orange.IsCompleted);
                // The Purple still on the board plus the Purple cleared equals the target, so each
                // Purple dealt by the refill raises it.
                Assert.Equal(Scene<BoardPool>().onBoardTileCount[TileDataCenter.Instance.GetData<TileData>("Purple")] + purple.progress, purple.Target);
                Assert.Equal(GameState.ON_PLAYER_CHOOSE, GameController.Instance.currentGameState);
            }
        }

        /// <summary>
        /// With one move and a goal of 10 Orange, the move clears 3 and leaves the goal open. The
        /// out-of-moves window takes no life until it is closed, then one life goes and the level
        /// stays 1. With a goal of 3, the same last move wins instead.
        /// </summary>
        [Fact]
        public void OutOfMovesWithGoalsLeftLosesALifeButTheLastMoveMayStillWin()
        {
            using (var game = Play(Level("\"moves\": 1", "{ \"tile\": \"Orange\", \"count\": 10 }")))
            {
                int lives = Project<LifeSystem>().CurrentLife(LifeSystem.PlayerLifeId);
                Tap(game, 2, 0);
                Tap(game, 2, 1);
                Settle(game);
                // The extra frames let the out-of-moves window open.
                game.Run("frames 30");
                Assert.Equal(EnumState.MatchThree_OutOfMoves, Scene<UIModel>().activeState.Name);
                Assert.Equal(lives, Project<LifeSystem>().CurrentLife(LifeSystem.PlayerLifeId));
                game.Run("frames 60", "click SceneContext/UI(Clone)/MatchThree(Clone)/OutOfMoves/Close", "frames 30");
                Assert.Equal(GameState.ON_LOSE, GameController.Instance.currentGameState);
                Assert.Equal(lives - 1, Project<LifeSystem>().CurrentLife(LifeSystem.PlayerLifeId));
                Assert.Contains("Level failed", game.Run("show"));
                Assert.Equal(1, (int)Project<PlayerStateData>().level.Value);
            }
            using (var game = Play(Level("\"moves\": 1", "{ \"tile\": \"Orange\", \"count\": 3 }")))
            {
                Tap(game, 2, 0);
                Tap(game, 2, 1);
                Settle(game);
                Assert.Equal(GameState.ON_WIN, GameController.Instance.currentGameState);
            }
        }

        /// <summary>
        /// After 60 frames the two-second level is still running; 70 more run the clock out.
        /// currentProgress, which counts moves on move levels, then reads 0.
        /// </summary>
        [Fact]
        public void ATimedLevelIsLostWhenTheClockRunsOut()
        {
            using (var game = Play(Level("\"time\": 2", "{ \"tile\": \"Orange\", \"count\": 10 }")))
            {
                game.Run("frames 60");
                Assert.Equal(GameState.ON_PLAYER_CHOOSE, GameController.Instance.currentGameState);
                game.Run("frames 70");
                Assert.Equal(EnumState.MatchThree_OutOfMoves, Scene<UIModel>().activeState.Name);
                Assert.Equal(0, GameRule.Instance.currentProgress);
                game.Run("frames 60", "click SceneContext/UI(Clone)/MatchThree(Clone)/OutOfMoves/Close", "frames 30");
                Assert.Equal(GameState.ON_LOSE, GameController.Instance.currentGameState);
            }
        }

        [Fact]
        public void ABoardWithNoMoveLeftIsReshuffled()
        {
            // Each row is the one above shifted left by one, so the four kinds form constant
            // diagonals; the board is also smaller than 7 x 7.
            string[] noMove = { "RGBY", "GBYR", "BYRG", "YRGB" };
            using (var game = Play(Level("\"moves\": 5", "{ \"tile\": \"Orange\", \"count\": 10 }", noMove)))
            {
                Assert.Equal(GameState.ON_PLAYER_CHOOSE, GameController.Instance.currentGameState);
                // The starting board must have been replaced before the player's turn by one with
                // a move and with no ready line.
                Assert.NotEqual(noMove, Rows());
                Assert.NotNull(Scene<SolutionCheckerSystem>().GetBestSwapTile());
                Assert.Empty(Scene<MatchThreeRunningSystem>().GetSolutions());
                Assert.Contains("Reshuffled", game.Run("show Reshuffle"));
            }
        }

        /// <summary>
        /// Four unreadable level texts each parse to null and each log one "cannot be read" error,
        /// four in all. Asking the loader for level 99 also gives null.
        /// </summary>
        [Fact]
        public void ALevelFileThatIsNotALevelReadsAsNoLevel()
        {
            using (var game = new PlayerHarness().Boot())
            {
                Assert.Null(LevelGoalModelParser.ParseLevelGoalModel("a", "{ not json"));
                // Rows of unequal length, three cells and two, with no goals.
                Assert.Null(LevelGoalModelParser.ParseLevelGoalModel("b", Level("\"moves\": 5", "", new[] { "RGB", "GB" })));
                // A goal names the kind Gold, which is not in the tiles list.
                Assert.Null(LevelGoalModelParser.ParseLevelGoalModel("c", Level("\"moves\": 5", "{ \"tile\": \"Gold\", \"count\": 1 }")));
                // The limit is given under the key colors in place of moves or time, and there are
                // no goals.
                Assert.Null(LevelGoalModelParser.ParseLevelGoalModel("d", Level("\"colors\": 5", "")));
                Assert.Equal(4, Engine.Errors.Count(e => e.Contains("cannot be read")));
                Assert.Null(Project<LevelGoalModelLoader>().GetLevelFromLevelNumber(99));
            }
        }
    }
}
