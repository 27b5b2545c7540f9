/*
 * Checks the home scene: areas, decorations and characters placed from a save, walking on taps
 * with pathfinding around blocked tiles, building the tile map from its data asset, loading
 * decoration models, and unlocking areas. Home boots with an optional save, sets level 2 and loads
 * the environment scene directly, then waits out the camera hold so each test starts on a settled
 * map. Tap turns an iso tile into a screen point through the current main camera, so it is only
 * right once the camera has stopped moving. Where a component is built in code, its private fields
 * are filled with SceneKit.Set before it is used.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Assets.UltimateIsometricToolkit.Scripts.Core;
using Assets.UltimateIsometricToolkit.Scripts.Pathfinding;
using Assets.UltimateIsometricToolkit.Scripts.Utils;
using Fentaza.Dreamscapes;
using Fentaza.Dreamscapes.Environment;
using GamePlayer;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Game.Tests.PlayerHarness;

namespace Game.Tests
{
    /// <summary>The home: areas, decorations and characters from the data and the save, walking on taps.</summary>
    public class EnvironmentTests
    {
        /// <summary>Boots on a save holding the given sections, opens the home past the first level (so it stays home) and lets its camera hold pass.</summary>
        static PlayerHarness Home(string save = null)
        {
            // With no save the harness's default data is used; otherwise the given sections are
            // wrapped in braces to make one JSON object.
            var game = new PlayerHarness();
            if (save != null) game.Saved("{" + save + "}");
            game.Boot();
            // Set before the scene loads, so the home already sees level 2 when it starts.
            Project<PlayerStateDataMutator>().SetLevel(2);
            SceneManager.LoadScene("04-Environment");
            game.Run("frames 150");
            return game;
        }

        static IsoTransform Amelia { get { return GameObject.Find("Amelia").GetComponent<IsoTransform>(); } }

        /// <summary>Taps where an iso tile is on screen now; returns what that printed.</summary>
        internal static string Tap(PlayerHarness game, float x, float z)
        {
            // The tile goes from iso to Unity space, then to screen pixels; InvariantCulture keeps
            // a dot as decimal separator in the command under any locale.
            Vector3 point = Camera.main.WorldToScreenPoint(Isometric.IsoToUnitySpace(new Vector3(x, 0, z)));
            return game.Run(string.Format(CultureInfo.InvariantCulture, "tap {0} {1}", point.x, point.y), "frames 30");
        }

        [Fact]
        public void HomeShowsTheAreasDecorationsAndPlayerTheSaveHolds()
        {
            // Progress 5 is past the last area; A02-D02-01 is active with the first two quests
            // finished, and the two decoration indices pick their variants.
            using (var game = Home("\"PlayerStateData\": {\"currentAreaProgress\": 5}, "
                + "\"PlayerQuestData\": {\"activeQuest\": [\"A02-D02-01\"], \"finishedQuest\": [\"A01-D01-01\", \"A01-D01-02\"]}, "
                + "\"PlayerDecorationData\": {\"decorationIndex\": {\"A01-D01-01\": 1, \"A01-D01-02\": 0}}"))
            {
                string area1 = game.Run("show Area 1"), area2 = game.Run("show Area 2");
                Assert.Contains("SpriteContainer [Decorations/Bench_Stone]", area1);
                Assert.Contains("SpriteContainer [Decorations/Flowerbed_Roses]", area1);
                Assert.Contains("SpriteContainer [Decorations/Fountain_Broken]", area2);
                // Neither area is tinted, so both count as unlocked.
                Assert.DoesNotContain("(tinted)", area1 + area2);

                // Progress past the last area unlocks both; the player stands at the last one's spawn point.
                Assert.Equal(1, Scene<AreaLockController>().LastUnlockedAreaIndex);
                // The player character stands at the last area's spawn point; no gardener is
                // placed with this quest set, while the baker is.
                Assert.StartsWith("Amelia iso (6, 0, 2) at 540,960", game.Run("show Amelia"));
                Assert.StartsWith("Baker(Clone) iso (6, 0, 1)", game.Run("show Baker(Clone)"));
                Assert.Null(GameObject.Find("Gardener(Clone)"));

                // A decoration set without view whose model has no prefab keeps its view when it comes into sight.
                DecorationObjectRuntime bench = Scene<AreasManager>().Areas[0].decorationObjectList.Find(d => d.gameObject.name == "Bench");
                // The model's prefab and the sprite flag are cleared before OnVisibleByCamera, so
                // the stone bench sprite has to survive being set up again without a prefab.
                bench.ActiveQuestState.GetDecorationModel(bench.SelectedIndex).DecorationObject = null;
                bench.IsSpriteInitialized = false;
                bench.OnVisibleByCamera();
                Assert.Contains("SpriteContainer [Decorations/Bench_Stone]", game.Run("show Area 1/Bench"));
                Assert.Empty(Engine.Errors);
            }
        }

        [Fact]
        public void TapWalksAmeliaAroundTheHedgeWhileTheFairyAndCameraFollow()
        {
            using (var game = Home("\"PlayerQuestData\": {\"activeQuest\": [\"A01-D01-01\", \"A01-D01-02\"]}"))
            {
                // With the first two quests active the gardener is placed at iso (1, 0, 4), and
                // the player character starts at (1, 0, 2).
                Assert.StartsWith("Gardener(Clone) iso (1, 0, 4)", game.Run("show Gardener(Clone)"));
                Assert.Contains("<idle_diagonal_front>", game.Run("show Gardener(Clone)"));
                Assert.Contains("<idle_side>", game.Run("show Baker(Clone)"));
                Assert.Equal(new Vector3(1, 0, 2), Amelia.Position);
                // A follower on default settings follows too, and one whose target id matches nothing stays.
                var follower = new GameObject("Follower").AddComponent<FollowTarget2D>();
                follower.Target = GameObject.Find("FairyTarget").transform;
                new GameObject("Label").AddComponent<FollowTransform>();

                // The hedge has no tile to walk on, and the locked area's tiles lead nowhere yet.
                Assert.DoesNotContain("Amelia", Tap(game, 2, 2));
                // Tile (2, 2) is the hedge, so its tap prints nothing about the player character;
                // tile (5, 4) lies in the locked area, so the path search fails with this message
                // and she does not move.
                Assert.Contains("Amelia can't walk to (5.00, 0.00, 4.00): no way there", Tap(game, 5, 4));
                Assert.Equal(new Vector3(1, 0, 2), Amelia.Position);

                // A fixed screen point is tapped; the loop records her position on each of 200
                // frames and checks the walk animation on the sixth.
                game.Run("tap 780 1080");
                var visited = new List<Vector3>();
                for (int i = 0; i < 200; i++)
                {
                    game.Run("frames 1");
                    visited.Add(Amelia.Position);
                    if (i == 5) Assert.Contains("<walk_front>", game.Run("show Amelia/Character"));
                }
                // She ends on (3, 0, 2) after passing (2, 0, 0) and is never near x = 2 with z
                // above 0.5, so the route went round the hedge on its low side.
                Assert.True(Amelia.Position == new Vector3(3, 0, 2), Amelia.Position.ToString());
                Assert.Contains(visited, p => p == new Vector3(2, 0, 0));
                Assert.DoesNotContain(visited, p => Mathf.Abs(p.x - 2) < 0.5f && p.z > 0.5f);
                Assert.Contains("<idle_back>", game.Run("show Amelia/Character"));
                Assert.Contains("TARGET REACHED", game.Output);

                Assert.StartsWith("Amelia iso (3, 0, 2) at 540,960", game.Run("show Amelia"));
                // Both the fairy and the default follower end within 0.1 of the fairy target,
                // comparing x and y only.
                Vector3 fairy = GameObject.Find("Fairy").transform.position, target = GameObject.Find("FairyTarget").transform.position;
                Assert.True(Vector2.Distance(fairy, target) < 0.1f);
                Assert.True(Vector2.Distance(follower.transform.position, target) < 0.1f);
                Assert.Empty(Engine.Errors);
            }
        }

        [Fact]
        public void EnvironmentBuilderBuildsTheMapFromTheTiledData()
        {
            using (var game = Home())
            {
                // The builder is wired by hand: the map asset, a tile template made inside
                // Engine.Prefabs, and the two containers for the view and the objects.
                var builder = new GameObject("Environment Builder").AddComponent<EnvironmentBuilder>();
                var view = new GameObject("View").transform;
                var objects = new GameObject("Objects").transform;
                GameObject tile;
                using (Engine.Prefabs())
                {
                    tile = new GameObject("Tile");
                    new GameObject("Sprite").AddComponent<SpriteRenderer>().transform.SetParent(tile.transform, false);
                }
                SceneKit.Set(builder, "tilemapAsset", Resources.Load<TextAsset>("Environment/Map/Home"));
                SceneKit.Set(builder, "isoGameObject", tile);
                SceneKit.Set(builder, "environmentViewContainer", view);
                SceneKit.Set(builder, "environmentObjectsContainer", objects);

                // LoadMapData runs before BuildMap, which creates one child per layer in order;
                // the ground layer holds 6 tiles.
                builder.LoadMapData();
                builder.BuildMap();
                Assert.Equal(new[] { "Ground", "Flowers" }, view.Cast<Transform>().Select(t => t.name));
                Assert.Equal(6, view.Find("Ground").childCount);
                // A flower tile is named after its sprite path and tile coordinates, gets sorting
                // order 2 and an InteractablePicker; the ground tile checked below gets no picker.
                Transform flower = view.Find("Flowers").GetChild(1);
                Assert.Equal("Environment/Map/flowers(1,2)", flower.name);
                Assert.Equal("Environment/Map/flowers", flower.GetComponentInChildren<SpriteRenderer>().sprite.name);
                Assert.Equal(2, flower.GetComponentInChildren<SpriteRenderer>().sortingOrder);
                Assert.NotNull(flower.GetComponent<InteractablePicker>());
                Assert.Null(view.Find("Ground").GetChild(0).GetComponent<InteractablePicker>());
                Assert.Equal("Objects", objects.GetChild(0).name);
            }
        }

        [Fact]
        public void DecorationModelsAreFoundByFileNameAndALoadWithoutItsBundleAnswersNull()
        {
            using (var game = new PlayerHarness().Boot())
            {
                var database = ScriptableObject.CreateInstance<DecorationDatabase>();
                database.ResourceFolder = new AssetPathHolder { FolderName = "AssetBundles/decorationdata" };
                // The database finds a model by its file name.
                Assert.Equal("Bench_Stone", database.GetDecorationByFileName("Bench_Stone").FileName);

                // With no bundle the requests end with null, and a later one loads the model.
                game.Run("frames 5");
                // ResourcesPath is pointed at the data directory while two requests are made, so
                // neither finds the bundle and both answer null; once the path is restored, a
                // third request loads the model.
                var gateway = new GameObject("Gateway").AddComponent<DecorationGateway>();
                var models = new List<DecorationModel>();
                string resources = Engine.ResourcesPath;
                Engine.ResourcesPath = game.DataDir;
                gateway.GetDecorationByFileNameAsync("Bench_Stone", models.Add);
                gateway.GetDecorationByFileNameAsync("Bench_Stone", models.Add);
                Engine.ResourcesPath = resources;
                game.Run("frames 3");
                gateway.GetDecorationByFileNameAsync("Bench_Stone", models.Add);
                game.Run("frames 3");
                // The callbacks run in request order: two nulls, then the loaded model.
                Assert.Equal(new[] { null, null, "Bench_Stone" }, models.Select(model => model?.FileName));
            }
        }

        [Fact]
        public void UnlockingAnAreaRevealsItAndMakesItsTilesWalkable()
        {
            using (var game = Home())
            {
                var grid = Object.FindObjectOfType<GridGraph>();
                Area area2 = Scene<AreasManager>().Areas[1];
                Assert.Contains("(tinted)", game.Run("show Area 2"));
                Assert.False(area2.IsRevealed);
                // Before the unlock there is no path from (4, 0, 4) into the second area.
                Assert.Null(grid.FindPath(new Vector3(4, 0, 4), new Vector3(5, 0, 4)));

                var locks = Scene<AreaLockController>();
                // After this call and 3 frames the area is revealed, untinted and reachable with a
                // one-step path, while the saved area progress stays 0.
                locks.UnlockArea(1, false, true);
                game.Run("frames 3");
                Assert.True(area2.IsRevealed);
                Assert.DoesNotContain("(tinted)", game.Run("show Area 2"));
                Assert.Equal(1, locks.LastUnlockedAreaIndex);
                Assert.Single(grid.FindPath(new Vector3(4, 0, 4), new Vector3(5, 0, 4)));
                Assert.Equal(0, (int)Project<PlayerStateData>().currentAreaProgress.Value);

                // An index past the last area is ignored; unlocking up to an index, or one area, with save saves it as the progress.
                locks.UnlockArea(2, false, true);
                // Index 2 is past the last area, so the last unlocked index stays 1.
                Assert.Equal(1, locks.LastUnlockedAreaIndex);
                // UnlockAreas(1, true) stores progress 1; UnlockArea(0, true, false) then stores
                // 0, so the last call sets the progress even when it is lower.
                locks.UnlockAreas(1, true);
                Assert.Equal(1, (int)Project<PlayerStateData>().currentAreaProgress.Value);
                locks.UnlockArea(0, true, false);
                Assert.Equal(0, (int)Project<PlayerStateData>().currentAreaProgress.Value);

                // So does the area lock manager's.
                var manager = new GameObject("Area Lock Manager").AddComponent<AreaLockManager>();
                Transform map = SceneKit.Child(new GameObject("Map").transform, "NodesContainer").transform.parent;
                SceneKit.Set(manager, "playerStateDataMutator", Project<PlayerStateDataMutator>());
                SceneKit.Set(manager, "mapSources", new List<Transform> { map, map });
                SceneKit.Set(manager, "nodesContainerTarget", new GameObject("Nodes").transform);
                manager.UnlockArea(1, true, false, false);
                Assert.Equal(1, (int)Project<PlayerStateData>().currentAreaProgress.Value);
            }
        }
    }
}
