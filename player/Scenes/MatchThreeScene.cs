using System.Linq;
using Fentaza.Dreamscapes;
using Fentaza.Dreamscapes.UI;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace GamePlayer
{
    /// <summary>
    /// "05-Match-Three": the level of BookKeepingMatchThreeLoadData.currentLoadoutData. An orthographic camera of size 8
    /// sees 120 screen points a board unit, and cells are 1 unit apart around the screen centre (540, 960), so cell
    /// (column, row) of a C x R board is at x = 540 + 120 * (column - (C - 1) / 2), y = 960 + 120 * ((R - 1) / 2 - row).
    /// Board: cells "Board/Grid c,r", tiles "Tiles/Tile c,r" with their kind's sprite on "Frame". UI: the HUD with the
    /// goals (MatchThree_InGame), the out-of-moves offer to play on (MatchThree_OutOfMoves), the result (MatchThree_Result)
    /// and the lose screen (MatchThree_Lose).
    /// </summary>
    public static class MatchThreeScene
    {
        public static void Build()
        {
            var camera = new GameObject("Main Camera").AddComponent<Camera>();
            camera.tag = "MainCamera";
            camera.orthographicSize = 8;
            camera.transform.position = new Vector3(0, 0, -10);
            SceneKit.EventSystem();

            var tiles = new GameObject("Tiles").AddComponent<DynamicPoolManager>();
            var effects = new GameObject("Effects").AddComponent<DynamicPoolManager>();
            new GameObject("TileController").AddComponent<TileController>();
            var tracker = new GameObject("SolutionTracker").AddComponent<SolutionTracker>();
            tracker.particleSuggester = SceneKit.Child(tracker.transform, "Hint");
            tracker.additionalParticleSuggester = SceneKit.Child(tracker.transform, "Hint Pair");
            var reshuffle = new GameObject("Reshuffle");
            reshuffle.AddComponent<Animator>();
            var canvasReshuffle = reshuffle.AddComponent<CanvasReshuffle>();
            canvasReshuffle.particleReshuffleBegin = SceneKit.Child(reshuffle.transform, "Reshuffling", false);
            canvasReshuffle.particleReshuffleFinish = SceneKit.Child(reshuffle.transform, "Reshuffled", false);

            var goalPool = new GameObject("Goal Pops").AddComponent<GoalObjectPool>();
            var goalObjects = ScriptableObject.CreateInstance<GoalObjectMapData>();
            var assets = ScriptableObject.CreateInstance<MatchThreeAssets>();
            GameObject ui;
            UIState[] services;
            using (Engine.Prefabs())
            {
                assets.gridPrefab = new GameObject("Grid", typeof(GridTile));
                assets.tilePrefab = TilePrefab();
                assets.tileSpawnerPrefab = new GameObject("Tile Spawner", typeof(TileSpawner));
                goalPool.goalObjectPopPrefab = GoalPopPrefab(goalObjects);
                ui = Windows();
                services = ServiceWindows.Build(ui.transform);
            }

            var installer = SceneKit.Installer<MatchThreeSceneInstaller>();
            installer.matchThreeSetting = new MatchThreeSetting
            {
                tileGap = new Vector2(1, -1),
                zGap = new Vector2(0.01f, 0.01f),
                mechanicType = MechanicType.SWAP,
                tileSpeed = 6,
                tileAcceleration = 30,
                maxSpeed = 20,
            };
            installer.matchThreeSpecialSetting = new MatchThreeSpecialSetting();
            installer.dynamicPoolTile = tiles;
            installer.dynamicPoolExplosion = effects;
            installer.solutionTracker = tracker;
            installer.goalObjectPool = goalPool;
            SceneContext context = SceneKit.Context(installer, SceneKit.Installer<GameplayUIInstaller>());

            var assetsInstaller = ScriptableObject.CreateInstance<MatchThreeAssetsInstaller>();
            assetsInstaller.matchThreeAssets = assets;
            assetsInstaller.bombComboDataCollection = ScriptableObject.CreateInstance<MatchThreeBombComboDataCollection>();
            assetsInstaller.matchThreeAudioData = new MatchThreeAudioData();
            var goalAssetInstaller = ScriptableObject.CreateInstance<MatchThreeGoalAssetInstaller>();
            goalAssetInstaller.goalObjectMapData = goalObjects;
            var globalAssetInstaller = ScriptableObject.CreateInstance<MatchThreeGlobalAssetInstaller>();
            globalAssetInstaller.goalObjectMapData = ScriptableObject.CreateInstance<GoalSpriteMapData>();
            context.ScriptableObjectInstallers.AddRange(new ScriptableObjectInstaller[] { assetsInstaller, goalAssetInstaller, globalAssetInstaller });

            UiPrefab.Install(context, "05-Match-Three", new[] { ui }, services.Concat(new[] {
                UiPrefab.State(EnumState.MatchThree_InGame, EnumWindowBehavior.Replace, EnumWindowName.MatchThree_InGame),
                UiPrefab.State(EnumState.MatchThree_OutOfMoves, EnumWindowBehavior.Replace, EnumWindowName.MatchThree_OutOfMoves),
                UiPrefab.State(EnumState.MatchThree_Result, EnumWindowBehavior.Replace, EnumWindowName.MatchThree_Result),
                UiPrefab.State(EnumState.MatchThree_Lose, EnumWindowBehavior.Replace, EnumWindowName.MatchThree_Lose) }).ToArray());
        }

        /// <summary>
        /// A tile: the Tile with its selection, and the "Frame" child that shows the kind and plays the match (0.2 s,
        /// then the tile goes back to its pool).
        /// </summary>
        static GameObject TilePrefab()
        {
            var root = new GameObject("Tile");
            var frame = new GameObject("Frame");
            frame.transform.SetParent(root.transform, false);
            var controller = new RuntimeAnimatorController("Tile");
            controller.AddState("Idle");
            controller.AddState("Match", new AnimationClip("Tile@Match", 0.2f)).AddStateMachineBehaviour<TileFrameFinishMatchAnimationBehavior>();
            controller.GetState("Match").AddExitTransition("Idle");
            controller.AddAnyStateTransition("Match", "Match");
            frame.AddComponent<Animator>().runtimeAnimatorController = controller;
            var renderer = frame.AddComponent<SpriteRenderer>();
            var frameAnimator = frame.AddComponent<TileFrameAnimator>();
            var tile = root.AddComponent<Tile>();
            tile.spriteRenderer = renderer;
            tile.tileFrameAnimator = frameAnimator;
            frameAnimator.tile = tile;
            tile.tileSelectable = root.AddComponent<TileSelectable>();
            tile.tileSelectable.tileFrameAnimator = frameAnimator;
            return root;
        }

        /// <summary>
        /// The goal item that pops out of a cleared tile (0.3 s) and flies to its goal panel, where the panel counts it, with a
        /// sound as it pops and one as it arrives; the map gives every tile kind its pop animation.
        /// </summary>
        static GameObject GoalPopPrefab(GoalObjectMapData map)
        {
            var pop = new GameObject("Goal Pop");
            var controller = new RuntimeAnimatorController("Goal Pop");
            controller.AddState("Idle");
            var clip = new AnimationClip("Goal Pop@Pop", 0.3f);
            clip.AddEvent(new AnimationEvent { functionName = "OnAnimationEnd", time = 0.3f });
            controller.AddState("Pop", clip).AddExitTransition("Idle");
            controller.AddAnyStateTransition("Pop", "Pop");
            pop.AddComponent<Animator>();
            var goalPop = pop.AddComponent<GoalObjectPop>();
            var sounds = pop.AddComponent<GoalObjectAudio>();
            sounds.audioClipOnSpawn = new AudioClip("Goal Pop", 0.3f);
            sounds.audioClipOnArrive = new AudioClip("Goal Arrive", 0.3f);
            var icon = new GameObject("Icon");
            icon.transform.SetParent(pop.transform, false);
            goalPop.goalObjectTransform = icon.transform;
            goalPop.spriteRenderer = icon.AddComponent<SpriteRenderer>();
            goalPop.moveAnimationCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
            goalPop.additionalScaleXAlongMove = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 0));
            goalPop.additionalScaleYAlongMove = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 0));
            map.defaultGoalObjectData.popObjectPrefab = pop;
            foreach (TileData kind in Resources.LoadAll<TileData>("Data/Tile Data"))
                map.goalObjectDataList.Add(new GoalObjectMapData.GoalObjectData { goalData = kind, basePopAnimator = controller });
            return pop;
        }

        /// <summary>The windows: the HUD (goal panels, settings), the result and the lose screen, both leading home.</summary>
        static GameObject Windows()
        {
            GameObject root = SceneKit.Child(null, "MatchThree");

            UIWindowBehaviour game = UiPrefab.Window(root.transform, "Game", EnumWindowName.MatchThree_InGame);
            var hud = game.gameObject.AddComponent<CanvasGUIGame>();
            hud.textLimitLeft = SceneKit.Text(game.transform, "Limit", "");
            hud.panelGoalContainer = SceneKit.Child(game.transform, "Goals").transform;
            hud.panelSettings = SceneKit.Child(game.transform, "Settings", false);
            GameObject goal = SceneKit.Child(null, "Goal");
            hud.panelGoalPrefab = goal.AddComponent<GUIPanelGoal>();
            hud.panelGoalPrefab.imageGoal = SceneKit.Image(goal.transform, "Icon");
            hud.panelGoalPrefab.textProgress = SceneKit.Text(goal.transform, "Left", "");
            hud.panelGoalPrefab.iconSuccess = SceneKit.Image(goal.transform, "Done");
            hud.panelGoalPrefab.iconFailed = SceneKit.Image(goal.transform, "Failed");

            UIWindowBehaviour outOfMoves = UiPrefab.Window(root.transform, "OutOfMoves", EnumWindowName.MatchThree_OutOfMoves);
            var playOn = outOfMoves.gameObject.AddComponent<GUIPanelPlayOn>();
            SceneKit.Text(outOfMoves.transform, "Title", "Out of moves!");
            playOn.goalPanelListContainer = SceneKit.Child(outOfMoves.transform, "Goals").transform;
            GameObject goalIntro = SceneKit.Child(null, "Goal");
            var intro = goalIntro.AddComponent<GUIPanelGoalIntro>();
            intro.imageGoal = SceneKit.Image(goalIntro.transform, "Icon");
            intro.textProgress = SceneKit.Text(goalIntro.transform, "Left", "");
            playOn.goalPanelPrefab = goalIntro;
            playOn.almostThereObject = SceneKit.Text(outOfMoves.transform, "AlmostThere", "Almost there!").gameObject;
            playOn.textRuleExtender = SceneKit.Text(outOfMoves.transform, "Extra", "");
            playOn.buttonPlayOn = SceneKit.Button(outOfMoves.transform, "PlayOn", "Play on");
            playOn.textCost = SceneKit.Text(playOn.buttonPlayOn.transform, "Cost", "");
            playOn.buttonClose = SceneKit.Button(outOfMoves.transform, "Close", "X");
            playOn.boosterContainer = SceneKit.Child(outOfMoves.transform, "Boosters").transform;
            GameObject booster = SceneKit.Child(null, "Booster");
            var boosterView = booster.AddComponent<GUIPanelPlayOnBooster>();
            boosterView.imageBooster = SceneKit.Image(booster.transform, "Icon");
            boosterView.textAmount = SceneKit.Text(booster.transform, "Amount", "");
            playOn.playOnBoosterPrefab = booster;
            playOn.skeletonGraphic = SceneKit.Child(outOfMoves.transform, "Character").AddComponent<Spine.Unity.SkeletonGraphic>();

            UIWindowBehaviour result = UiPrefab.Window(root.transform, "Result", EnumWindowName.MatchThree_Result);
            var postWin = result.gameObject.AddComponent<MatchThreePostWinManager>();
            SceneKit.Text(result.transform, "Title", "Level complete!");
            SceneKit.Button(result.transform, "Continue", "Continue").onClick.AddPersistentListener(postWin.BackToEnvironmentAfterWin);

            UIWindowBehaviour lose = UiPrefab.Window(root.transform, "Lose", EnumWindowName.MatchThree_Lose);
            SceneKit.Text(lose.transform, "Title", "Level failed");
            SceneKit.Button(lose.transform, "Continue", "Continue").onClick.AddPersistentListener(postWin.BackToEnvironmentAfterWin);
            return root;
        }
    }
}
