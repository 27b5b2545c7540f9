using System.IO;
using System.Linq;
using Assets.UltimateIsometricToolkit.Scripts.Core;
using Assets.UltimateIsometricToolkit.Scripts.Pathfinding;
using Com.LuisPedroFonseca.ProCamera2D;
using Fentaza.Dreamscapes;
using Fentaza.Dreamscapes.Environment;
using Fentaza.Dreamscapes.UI;
using Spine.Unity;
using UltimateIsometricToolkit.physics;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace GamePlayer
{
    /// <summary>
    /// "04-Environment", the home. The UI: the home menu (MainMenu) whose Play opens the loadout of the player's current
    /// level (UIOpenLoadout), and the loadout window (Generic_Loadout) whose Play loads the level through the loading
    /// screen. The map: EnvironmentInstaller and the "Environment Settings" asset build the areas of the AreaModel
    /// (src/Resources/Environment) with their pathfinding nodes, place Amelia (the player) and the NPCs of the active
    /// quests. The main camera (orthographic size 8, so 120 screen points a unit) follows Amelia; a tap on a walkable
    /// node walks her there (TapPlayerController, WaypointAgent, PathfindingAgent on the GridGraph), the fairy follows.
    /// </summary>
    public static class EnvironmentScene
    {
        public static void Build()
        {
            SceneKit.EventSystem();
            var camera = new GameObject("Main Camera").AddComponent<Camera>();
            camera.tag = "MainCamera";
            camera.orthographicSize = 8;
            camera.transform.position = new Vector3(0, 0, -100);
            var proCamera = camera.gameObject.AddComponent<ProCamera2D>();
            camera.gameObject.AddComponent<ProCamera2DCinematics>();
            camera.gameObject.AddComponent<ProCamera2DPanAndZoom>();
            camera.gameObject.AddComponent<ProCamera2DNumericBoundaries>();
            camera.gameObject.AddComponent<ProCamera2DTransitionsFX>();
            var uiCamera = new GameObject("UI Camera").AddComponent<Camera>();
            var uiCameraHelper = SceneKit.Canvas("UI Canvas").gameObject.AddComponent<CanvasCameraAssignHelper>();

            var pathfinding = new GameObject("Pathfinding");
            var grid = pathfinding.AddComponent<GridGraph>();
            var pathfindingController = pathfinding.AddComponent<PathfindingController>();
            var nodes = new GameObject("NodesContainer");
            var scanner = nodes.AddComponent<PathScanner>();

            GameObject amelia = Amelia(out Transform fairyTarget);
            proCamera.CameraTargets.Add(amelia.transform);
            var fairy = new GameObject("Fairy");
            fairy.AddComponent<FollowTarget2D>().RotateTowardsTarget = true;
            var fairyMovement = fairy.AddComponent<FairyMovement>();
            Sprite(fairy.transform, "Characters/Fairy");

            var cinematicTarget = new GameObject("Cinematic Target").transform;
            var cinematics = new GameObject("Cinematics").AddComponent<CinematicsController>();

            SceneKit.Bind(null, grid, pathfindingController, scanner, amelia.GetComponent<PlayerMovementController>(),
                amelia.GetComponent<PathfindingAgent>(), fairyMovement, proCamera, cinematics);
            SceneKit.Bind("FairyTarget", fairyTarget);
            SceneKit.Bind("CinematicTarget", cinematicTarget);
            SceneKit.Bind("EnvironmentCameraHelper", uiCameraHelper);
            SceneKit.Bind("UICamera-Environment", uiCamera);

            GameObject home;
            UIState[] services;
            using (Engine.Prefabs())
            {
                home = SceneKit.Child(null, "Home");

                UIWindowBehaviour menu = UiPrefab.Window(home.transform, "MainMenu", EnumWindowName.MainMenu);
                Button play = SceneKit.Button(menu.transform, "Play", "Play");
                play.onClick.AddPersistentListener(play.gameObject.AddComponent<UIOpenLoadout>().OpenLoadoutWindow);

                UIWindowBehaviour loadout = UiPrefab.Window(home.transform, "Loadout", EnumWindowName.Generic_Loadout);
                var window = loadout.gameObject.AddComponent<CanvasGUILoadoutBooster>();
                window.textTitle = SceneKit.Text(loadout.transform, "Title", "");
                window.buttonPlay = SceneKit.Button(loadout.transform, "Play", "Play");
                window.buttonClose = SceneKit.Button(loadout.transform, "Close", "X");

                Prefabs();
                services = ServiceWindows.Build(home.transform).Concat(ServiceWindows.LevelDownload(home.transform)).Concat(HomeWindows.Build(home.transform, menu.transform)).ToArray();
            }

            HomeWindows.Notifications();
            var installer = SceneKit.Installer<EnvironmentInstaller>();
            var areas = new AreasManager.SceneSettings();
            SceneKit.Set(areas, "nodesContainer", nodes.transform);
            SceneKit.Set(installer, "settings", new EnvironmentInstaller.Settings
            {
                AreaManagerSceneSettings = areas,
                DecorationsManagerSceneSettings = new DecorationsManager.SceneSettings(),
                CinematicsControllerSceneSettings = new NewCinematicsController.SceneSettings { CameraTarget = cinematicTarget },
                SceneParticlesControllerSettings = new ParticlesController.SceneSettings { ParticlesContainers = new ParticlesController.StringParticlesContainerDictionary() },
            });
            SceneContext context = SceneKit.Context(installer, SceneKit.Installer<EnvironmentAudioInstaller>());
            context.ScriptableObjectInstallers.Add(Resources.Load<EnvironmentSettingsInstaller>("ScriptableObject/Environment Settings"));

            UiPrefab.Install(context, "04-Environment", new[] { home }, services.Concat(new[] {
                UiPrefab.State(EnumState.MainMenu, EnumWindowBehavior.Replace, EnumWindowName.MainMenu),
                UiPrefab.State(EnumState.Generic_Loadout, EnumWindowBehavior.None, EnumWindowName.Generic_Loadout) }).ToArray());
        }

        /// <summary>
        /// Amelia, the player: her iso place, walking (PathfindingAgent, WaypointAgent), taps on the Ground layer
        /// (TapPlayerController), her four-way character, and the fairy's pivot, which turns to the side she walks to.
        /// </summary>
        static GameObject Amelia(out Transform fairyTarget)
        {
            var amelia = new GameObject("Amelia");
            amelia.AddComponent<IsoTransform>();
            amelia.AddComponent<PathfindingAgent>();
            amelia.AddComponent<PlayerMovementController>();
            SceneKit.Set(amelia.AddComponent<TapPlayerController>(), "layerMask", (LayerMask)LayerMask.GetMask("Ground"));
            var character = new GameObject("Character");
            character.transform.SetParent(amelia.transform, false);
            character.AddComponent<SkeletonAnimation>().AnimationName = "idle_front";
            character.AddComponent<CharacterAnimatorFourDirection>();
            var pivot = new GameObject("FairyPivot");
            pivot.transform.SetParent(amelia.transform, false);
            fairyTarget = new GameObject("FairyTarget").transform;
            fairyTarget.SetParent(pivot.transform, false);
            fairyTarget.localPosition = new Vector3(0.8f, 1.2f, 0);
            SceneKit.Set(amelia.AddComponent<WaypointAgent>(), "fairyPivot", pivot.transform);
            return amelia;
        }

        /// <summary>
        /// The assets the data names: each area's pathfinding nodes and particle container, the NPCs, the art of every
        /// decoration model (a blank sprite named after it) and the home's audio objects.
        /// </summary>
        static void Prefabs()
        {
            Nodes("Area 1", 0, ".....", ".....", ".###.", "....#", "#....");
            Nodes("Area 2", 5, ".....", ".....", "..#..", ".....", ".....");
            foreach (string area in new[] { "Area 1", "Area 2" })
                Engine.RegisterPrefab("Environment/Particles/" + area, new GameObject(area + " Particles"));
            foreach (string npc in new[] { "Gardener", "Baker" })
            {
                var root = new GameObject(npc);
                root.AddComponent<IsoTransform>();
                var character = new GameObject("Character");
                character.transform.SetParent(root.transform, false);
                character.AddComponent<SkeletonAnimation>();
                character.AddComponent<CharacterAnimatorEightDirection>();
                Engine.RegisterPrefab("Environment/Npcs/" + npc, root);
            }
            foreach (string file in Directory.GetFiles(Path.Combine(Engine.ResourcesPath, "AssetBundles", "decorationdata"), "*.json"))
            {
                string name = Path.GetFileNameWithoutExtension(file);
                var art = new GameObject(name);
                Sprite(art.transform, "Decorations/" + name);
                Engine.RegisterPrefab("Decorations/" + name, art);
            }
            Engine.RegisterPrefab("Audio Environment FootStep Map", new GameObject("Audio Environment FootStep Map"));
            Engine.RegisterPrefab("Environment Audio Objects", new GameObject("Environment Audio Objects"));
        }

        /// <summary>
        /// An area's pathfinding prefab: under its first child, a walkable node (a flat iso tile with an IsoBoxCollider
        /// on the Ground layer) at each '.' of the rows, none at '#'; row r is iso x = x0 + r, column c is iso z = c.
        /// </summary>
        static void Nodes(string area, int x0, params string[] rows)
        {
            var root = new GameObject(area + " Nodes");
            var container = new GameObject("Nodes");
            container.transform.SetParent(root.transform, false);
            for (int r = 0; r < rows.Length; r++)
            {
                for (int c = 0; c < rows[r].Length; c++)
                {
                    if (rows[r][c] != '.') continue;
                    var node = new GameObject("Node " + (x0 + r) + "," + c) { layer = LayerMask.NameToLayer("Ground") };
                    node.transform.SetParent(container.transform, false);
                    var iso = node.AddComponent<IsoTransform>();
                    iso.Size = new Vector3(1, 0, 1);
                    iso.Position = new Vector3(x0 + r, 0, c);
                    node.AddComponent<IsoBoxCollider>();
                }
            }
            Engine.RegisterPrefab("Environment/Nodes/" + area, root);
        }

        static void Sprite(Transform parent, string sprite)
        {
            var go = new GameObject("Sprite");
            go.transform.SetParent(parent, false);
            go.AddComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(sprite);
        }
    }
}
