using System.IO;
using System.Linq;
using Assets.UltimateIsometricToolkit.Scripts.Core;
using Assets.UltimateIsometricToolkit.Scripts.Pathfinding;
using Com.LuisPedroFonseca.ProCamera2D;
using Fentaza.Dreamscapes;
using Fentaza.Dreamscapes.Audio;
using Fentaza.Dreamscapes.Environment;
using Fentaza.Dreamscapes.Environment.UI;
using Fentaza.Dreamscapes.Cinematics.Manager;
using Fentaza.Dreamscapes.UI;
using Fentaza.Dreamscape.Environment;
using Slash.Unity.DataBind.Core.Presentation;
using Slash.Unity.DataBind.Foundation.Commands;
using Slash.Unity.DataBind.Foundation.Setters;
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
            SceneKit.Sprite(fairy.transform, "Sprite", "Characters/Fairy");

            var cinematicTarget = new GameObject("Cinematic Target").transform;
            var cinematics = new GameObject("Cinematics").AddComponent<CinematicsController>();

            SceneKit.Bind(null, grid, pathfindingController, scanner, amelia.GetComponent<PlayerMovementController>(),
                amelia.GetComponent<PathfindingAgent>(), fairyMovement, proCamera, cinematics);
            SceneKit.Bind("FairyTarget", fairyTarget);
            SceneKit.Bind("CinematicTarget", cinematicTarget);
            SceneKit.Bind("EnvironmentCameraHelper", uiCameraHelper);
            SceneKit.Bind("UICamera-Environment", uiCamera);
            Canvas constant = SceneKit.Canvas("Environment Constant Canvas");
            var fillBar = SceneKit.Child(constant.transform, "DecorateFillBar").AddComponent<NewDecorateFillBar>();
            Image fill = SceneKit.Image(fillBar.transform, "Fill");
            fill.type = Image.Type.Filled;
            SceneKit.Set(fillBar, "fillImage", fill);
            SceneKit.Bind("EnvironmentConstant", constant);
            SceneKit.Bind(null, fillBar);

            GameObject home;
            UIState[] services, windows;
            using (Engine.Prefabs())
            {
                home = SceneKit.Child(null, "Home");
                home.AddComponent<MainMenuWindowGroupViewController>();

                UIWindowBehaviour menu = UiPrefab.Window(home.transform, "MainMenu", EnumWindowName.MainMenu);
                Button play = SceneKit.Button(menu.transform, "Play", "Play");
                play.onClick.AddPersistentListener(play.gameObject.AddComponent<UIOpenLoadout>().OpenLoadoutWindow);
                play.onClick.AddPersistentListener(AudioControlManager.Instance.uiAudioManager.PlayClickButtonSound);
                ServiceWindows.NavigationButton(menu.transform, "Quests", EnumButtonBehavior.GoToState, EnumState.Encyclopedia_Quest);
                ServiceWindows.NavigationButton(menu.transform, "Edit", EnumButtonBehavior.GoToState, EnumState.DecorateEdit);

                ServiceWindows.Loadout(home.transform);

                Prefabs();
                services = ServiceWindows.Build(home.transform).Concat(ServiceWindows.LevelDownload(home.transform)).Concat(HomeWindows.Build(home.transform, menu.transform)).ToArray();
                windows = QuestWindows(home.transform);
            }

            HomeWindows.Notifications();
            var installer = SceneKit.Installer<EnvironmentInstaller>();
            var areas = new AreasManager.SceneSettings();
            SceneKit.Set(areas, "nodesContainer", nodes.transform);
            var interaction = new InteractableController.DataSettings();
            SceneKit.Set(interaction, "decorateTrigger", InteractableController.Trigger.LongTap);
            SceneKit.Set(interaction, "gestureSettings", new InteractableController.GestureSettings { ValidLayers = LayerMask.GetMask("Interactable") });
            SceneKit.Set(interaction, "longTapCircleSettings", new InteractableController.LongTapCircleSettings());
            SceneKit.Set(installer, "settings", new EnvironmentInstaller.Settings
            {
                AreaManagerSceneSettings = areas,
                DecorationsManagerSceneSettings = new DecorationsManager.SceneSettings(),
                CinematicsControllerSceneSettings = new NewCinematicsController.SceneSettings { CameraTarget = cinematicTarget },
                SceneParticlesControllerSettings = new ParticlesController.SceneSettings { ParticlesContainers = new ParticlesController.StringParticlesContainerDictionary() },
                StateDecorateSceneSettings = new EnvironmentStateDecorate.SceneSettings(),
                InteractableControllerSettings = interaction,
                EnvironmentTutorialControllerSceneSettings = new EnvironmentTutorialController.SceneSettings(),
                EnvironmentBoosterTutorialListenerSceneSettings = new EnvironmentBoosterTutorialListener.SceneSettings
                {
                    environmentBoosterTutorialSequenceDatas = new Fentaza.Dreamscapes.Tutorial.EnvironmentTutorialSequenceData[0]
                },
            });
            SceneContext context = SceneKit.Context(installer, SceneKit.Installer<EnvironmentAudioInstaller>());
            context.ScriptableObjectInstallers.Add(Resources.Load<EnvironmentSettingsInstaller>("ScriptableObject/Environment Settings"));

            UiPrefab.Install(context, "04-Environment", new[] { home }, services.Concat(windows).Concat(new[] {
                UiPrefab.State(EnumState.MainMenu, EnumWindowBehavior.Replace, EnumWindowName.MainMenu),
                UiPrefab.State(EnumState.Generic_Loadout, EnumWindowBehavior.None, EnumWindowName.Generic_Loadout) }).ToArray());
        }

        /// <summary>
        /// The windows of the quest flow: the quest list (Encyclopedia_Quest: a row per active quest with its dust cost,
        /// Close); the decorate window (Decorate: its own CanvasGroup, an Items toggle group that keeps a toggle per
        /// preview item, with its icon, Name and Price, Confirm and Cancel, bound to the DecorateWindowContext); edit mode
        /// (DecorateEdit: Back); the not-enough-dust panel; the area restored and new day notices, and the empty state of the
        /// end of the day's fade.
        /// </summary>
        static UIState[] QuestWindows(Transform parent)
        {
            UIWindowBehaviour quests = UiPrefab.Window(parent, "Quests", EnumWindowName.Encyclopedia_Quest);
            var list = quests.gameObject.AddComponent<QuestListViewController>();
            list.rowContainer = SceneKit.Child(quests.transform, "Rows").transform;
            list.rowTemplate = SceneKit.Button(quests.transform, "RowTemplate");
            SceneKit.Text(list.rowTemplate.transform, "Cost", "");
            list.rowTemplate.gameObject.SetActive(false);
            ServiceWindows.NavigationButton(quests.transform, "Close", EnumButtonBehavior.PopState, EnumState.None);
            HomeWindows.NotEnoughDust(quests.transform);

            UIWindowBehaviour decorate = UiPrefab.Window(parent, "Decorate", EnumWindowName.Decorate);
            decorate.gameObject.AddComponent<CanvasGroup>();
            decorate.gameObject.AddComponent<ContextHolder>().ContextType = typeof(DecorateWindowContext).FullName;
            var window = decorate.gameObject.AddComponent<DecorateWindowController>();
            GameObject items = SceneKit.Child(decorate.transform, "Items");
            items.AddComponent<ToggleGroup>();
            Toggle item = SceneKit.Toggle(decorate.transform, "Item");
            item.gameObject.AddComponent<ContextHolder>();
            Bind(item.gameObject, "#1.ToggleGroup", "Toggle.group");
            Bind(item.gameObject, "IconSprite", "Image.sprite");
            Bind(item.gameObject, "BeginAsOn", "Toggle.isOn");
            item.gameObject.AddComponent<Command>().Path = "#1.SelectItem";
            Bind(SceneKit.Text(item.transform, "Name", "").gameObject, "ItemName", "Text.text");
            Bind(SceneKit.Text(item.transform, "Price", "").gameObject, "PriceText", "Text.text");
            item.gameObject.SetActive(false);
            var itemsSetter = items.AddComponent<ItemsSetter>();
            itemsSetter.Path = "PreviewItems";
            itemsSetter.Prefab = item.gameObject;
            Button confirm = SceneKit.Button(decorate.transform, "Confirm", "OK");
            confirm.gameObject.AddComponent<Command>().Path = "Confirm";
            confirm.onClick.AddPersistentListener(AudioControlManager.Instance.uiAudioManager.PlayConfirmDecorationButtonSound);
            Button cancel = SceneKit.Button(decorate.transform, "Cancel", "X");
            cancel.gameObject.AddComponent<Command>().Path = "Cancel";
            SceneKit.Set(window, "buttonConfirm", confirm);
            SceneKit.Set(window, "buttonCancel", cancel);

            UIWindowBehaviour edit = UiPrefab.Window(parent, "EditMode", EnumWindowName.DecorateEdit);
            edit.gameObject.AddComponent<EnvironmentEditModeWindowController>().backButton =
                ServiceWindows.NavigationButton(edit.transform, "Back", EnumButtonBehavior.PopState, EnumState.None);

            ServiceWindows.Notice(parent, "AreaRestored", EnumWindowName.MainMenu_AreaRestored, "Area restored!");
            ServiceWindows.Notice(parent, "NewDay", EnumWindowName.MainMenu_NewDay, "A new day", "Continue", EnumButtonBehavior.GoToState, EnumState.MainMenu);
            return new[]
            {
                UiPrefab.State(EnumState.Encyclopedia_Quest, EnumWindowBehavior.None, EnumWindowName.Encyclopedia_Quest),
                UiPrefab.State(EnumState.Decorate, EnumWindowBehavior.Replace, EnumWindowName.Decorate),
                UiPrefab.State(EnumState.DecorateEdit, EnumWindowBehavior.Replace, EnumWindowName.DecorateEdit),
                UiPrefab.State(EnumState.MainMenu_AreaRestored, EnumWindowBehavior.None, EnumWindowName.MainMenu_AreaRestored),
                UiPrefab.State(EnumState.MainMenu_NewDay, EnumWindowBehavior.Replace, EnumWindowName.MainMenu_NewDay),
                UiPrefab.State(EnumState.Empty, EnumWindowBehavior.Replace),
            };
        }

        /// <summary>A setter of the data binding: the member target ("Component.member") of the object shows the value at path.</summary>
        static void Bind(GameObject go, string path, string target)
        {
            var setter = go.AddComponent<ComponentSetter>();
            setter.Path = path;
            setter.Target = target;
        }

        /// <summary>
        /// Amelia, the player: her iso place, walking (PathfindingAgent, WaypointAgent), taps on the Ground layer
        /// (TapPlayerController), her four-way character, the fairy's pivot, which turns to the side she walks to, and her
        /// footsteps (a trigger that plays the sound of the ground zone it touches while she walks).
        /// </summary>
        static GameObject Amelia(out Transform fairyTarget)
        {
            var amelia = new GameObject("Amelia");
            amelia.AddComponent<IsoTransform>();
            amelia.AddComponent<PathfindingAgent>();
            amelia.AddComponent<PlayerMovementController>();
            SceneKit.Set(amelia.AddComponent<TapPlayerController>(), "layerMask", (LayerMask)LayerMask.GetMask("Ground"));
            GameObject character = SceneKit.Child(amelia.transform, "Character");
            character.AddComponent<SkeletonAnimation>().AnimationName = "idle_front";
            character.AddComponent<CharacterAnimatorFourDirection>();
            GameObject pivot = SceneKit.Child(amelia.transform, "FairyPivot");
            fairyTarget = new GameObject("FairyTarget").transform;
            fairyTarget.SetParent(pivot.transform, false);
            fairyTarget.localPosition = new Vector3(0.8f, 1.2f, 0);
            SceneKit.Set(amelia.AddComponent<WaypointAgent>(), "fairyPivot", pivot.transform);
            Talker(amelia, "Amelia");
            GameObject steps = SceneKit.Child(amelia.transform, "FootSteps");
            var trigger = steps.AddComponent<CircleCollider2D>();
            trigger.isTrigger = true;
            trigger.radius = 0.1f;
            steps.AddComponent<FootStepAudioTrigger>();
            return amelia;
        }

        /// <summary>
        /// The assets the data names: each area's pathfinding nodes and particle container, the NPCs, the art of every
        /// decoration model (a blank sprite named after it), the quests' cutscenes (one per data file of a quest under
        /// Resources/Cutscenes), the cinematics' particle, edit mode's view model and button, the pool manager, the
        /// footstep map (grass over the first area, stone on the second's square) and the home's audio objects.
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
                root.AddComponent<IsometricCutsceneListener>();
                Talker(root, npc);
                GameObject character = SceneKit.Child(root.transform, "Character");
                character.AddComponent<SkeletonAnimation>();
                character.AddComponent<CharacterAnimatorEightDirection>();
                Engine.RegisterPrefab("Environment/Npcs/" + npc, root);
            }
            foreach (string file in Directory.GetFiles(Path.Combine(Engine.ResourcesPath, "AssetBundles", "decorationdata"), "*.json"))
            {
                string name = Path.GetFileNameWithoutExtension(file);
                var art = new GameObject(name);
                SceneKit.Sprite(art.transform, "Sprite", "Decorations/" + name);
                Engine.RegisterPrefab("Decorations/" + name, art);
            }
            foreach (string file in Directory.GetFiles(Path.Combine(Engine.ResourcesPath, "Cutscenes"), "A*.json"))
            {
                string name = Path.GetFileNameWithoutExtension(file);
                Engine.RegisterPrefab(DecorateCinematicManager.CutscenePath + name, QuestCutscene(name));
            }
            var sparkle = new GameObject("Sparkle");
            sparkle.AddComponent<ParticlesContainer>();
            SceneKit.Child(sparkle.transform, "Particles").AddComponent<ParticleSystem>();
            Engine.RegisterPrefab("Environment/Particles/Sparkle", sparkle);
            var editMode = new GameObject("DecorateEditViewModel");
            editMode.AddComponent<Canvas>();
            editMode.AddComponent<GraphicRaycaster>();
            editMode.AddComponent<DecorateEditViewModel>();
            Engine.RegisterPrefab("Environment/UI/Decorate Edit", editMode);
            Button editButton = SceneKit.Button(null, "EditButton");
            var edit = editButton.gameObject.AddComponent<DecorateEditButton>();
            SceneKit.Set(edit, "button", editButton);
            SceneKit.Set(edit, "icon", editButton.GetComponent<Image>());
            Engine.RegisterPrefab("Environment/UI/Edit Button", editButton.gameObject);
            Engine.RegisterPrefab("Environment/Pool Manager", new GameObject("Pool Manager").AddComponent<DynamicPoolManager>().gameObject);
            var footsteps = new GameObject("Audio Environment FootStep Map");
            Ground(footsteps.transform, "Footstep Grass", new Vector2(0, 1.75f), new Vector2(8, 3.5f));
            Ground(footsteps.transform, "Footstep Stone", new Vector2(5.5f, 5.125f), new Vector2(5, 2.75f));
            Engine.RegisterPrefab("Audio Environment FootStep Map", footsteps);
            Engine.RegisterPrefab("Environment Audio Objects", new GameObject("Environment Audio Objects"));
        }

        /// <summary>
        /// A quest's cutscene (its content is Resources/Cutscenes/NAME): the dialogue box its clips fill, and the talk
        /// balloon (hidden until a clip points it at an actor).
        /// </summary>
        static GameObject QuestCutscene(string name)
        {
            var cutscene = new GameObject(name);
            cutscene.AddComponent<Slate.Cutscene>();
            Canvas dialogue = SceneKit.Canvas("Dialogue");
            dialogue.transform.SetParent(cutscene.transform, false);
            UiPrefab.Dialogue(dialogue.transform);
            SpriteRenderer balloon = SceneKit.Sprite(cutscene.transform, "Talkballoon", "Cinematics/Talkballoon");
            balloon.enabled = false;
            balloon.gameObject.AddComponent<TalkballoonView>();
            return cutscene;
        }

        /// <summary>A character a talk balloon can point at: its isometric id, the balloon 2 units over it.</summary>
        static void Talker(GameObject character, string id)
        {
            var identifier = character.AddComponent<IsometricObjectIdentifier>();
            identifier.isometric_id = id;
            SceneKit.Set(identifier, "offset", 2f);
        }

        /// <summary>A ground zone of the footstep map: a box (world centre and size) whose footsteps are the sound item.</summary>
        static void Ground(Transform map, string sound, Vector2 center, Vector2 size)
        {
            GameObject ground = SceneKit.Child(map, sound);
            ground.transform.position = center;
            ground.AddComponent<BoxCollider2D>().size = size;
            ground.AddComponent<GroundStepAudioPlayer>().groundStepSound = sound;
        }

        /// <summary>
        /// An area's pathfinding prefab: under its first child, a walkable node (a flat iso tile with an IsoBoxCollider
        /// on the Ground layer) at each '.' of the rows, none at '#'; row r is iso x = x0 + r, column c is iso z = c.
        /// </summary>
        static void Nodes(string area, int x0, params string[] rows)
        {
            var root = new GameObject(area + " Nodes");
            GameObject container = SceneKit.Child(root.transform, "Nodes");
            for (int r = 0; r < rows.Length; r++)
            {
                for (int c = 0; c < rows[r].Length; c++)
                {
                    if (rows[r][c] != '.') continue;
                    GameObject node = SceneKit.Child(container.transform, "Node " + (x0 + r) + "," + c);
                    node.layer = LayerMask.NameToLayer("Ground");
                    var iso = node.AddComponent<IsoTransform>();
                    iso.Size = new Vector3(1, 0, 1);
                    iso.Position = new Vector3(x0 + r, 0, c);
                    node.AddComponent<IsoBoxCollider>();
                }
            }
            Engine.RegisterPrefab("Environment/Nodes/" + area, root);
        }
    }
}
