/*
 * Drives the game from typed commands through Engine. Boot must run before Execute: it resets
 * Engine, registers the scene builders, assembles the project context as a prefab and creates it,
 * then loads the first scene and runs a frame. Each Execute call handles one line. Click and show
 * resolve slash paths with Find over Roots, and click runs Blocker and the interactable check
 * before sending the click. Every message goes out through Say.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Assets.UltimateIsometricToolkit.Scripts.Core;
using Spine.Unity;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Zenject;

namespace GamePlayer
{
    /// <summary>
    /// Plays Unity's part: makes the project context, registers the scenes, loads 01-Disclaimer, runs frames
    /// and carries out the typed commands (frames, click, key, tap, show, quit); show lists the sounds playing too.
    /// </summary>
    public static class Player
    {
        public static readonly string DefaultDataDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".game-data");

        /// <summary>
        /// Boot registers each scene name with its build action; 01-Disclaimer is the only one
        /// loaded here.
        /// </summary>
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>
        {
            { "01-Disclaimer", DisclaimerScene.Build },
            { "02-Splash", SplashScene.Build },
            { "03-Loading", LoadingScene.Build },
            { "04-Environment", EnvironmentScene.Build },
            { "05-Match-Three", MatchThreeScene.Build },
        };

        public static void Boot(string dataDir)
        {
            Engine.Reset();
            Engine.DataPath = dataDir ?? DefaultDataDir;
            foreach (var scene in scenes) Engine.RegisterScene(scene.Key, scene.Value);
            // The context is assembled and registered under the name ProjectContext inside the
            // Prefabs block, and this comes before Instance is read below.
            using (Engine.Prefabs())
            {
                var context = new GameObject("ProjectContext").AddComponent<ProjectContext>();
                context.Installers.Add(context.gameObject.AddComponent<GlobalInitInstaller>());
                context.Installers.Add(context.gameObject.AddComponent<QuestDialogInstaller>());
                context.Installers.Add(context.gameObject.AddComponent<AdsInstaller>());
                context.Installers.Add(context.gameObject.AddComponent<DialogueSignalInstaller>());
                context.ScriptableObjectInstallers.Add(Resources.Load<Dreamscapes.Dialogue.Settings.DialogueSettings>("ScriptableObject/Dialogue Settings"));
                context.ScriptableObjectInstallers.Add(ScriptableObject.CreateInstance<GlobalDataInstaller>());
                context.ScriptableObjectInstallers.Add(Resources.Load<RewardInstaller>("ScriptableObject/Reward Installer"));
                context.gameObject.AddComponent<Fentaza.BugTracking.TTBugTracking>();
                Engine.RegisterPrefab("ProjectContext", context.gameObject);
            }
            // Reading ProjectContext.Instance makes Zenject create the project context if none
            // exists yet, so its bindings are in place before the first scene loads; ToString only
            // turns the read into a statement.
            ProjectContext.Instance.ToString();
            SRDebug.Init();
            SRDebug.Instance.AddOptionContainer(SROptions.Current);
            SceneManager.LoadScene("01-Disclaimer");
            // LoadScene takes effect on a later frame, so one frame runs here to bring the
            // disclaimer scene in.
            Engine.Frame();
        }

        /// <summary>Carries out one command line; false once the run should end.</summary>
        public static bool Execute(string line)
        {
            // Splitting on whitespace into at most two words keeps the rest as one argument:
            // "click Canvas/Play Button" gives the command click and the argument Canvas/Play
            // Button.
            string[] words = line.Trim().Split((char[])null, 2, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) return true;
            string argument = words.Length > 1 ? words[1].Trim() : "";
            switch (words[0])
            {
                case "frames":
                    // A missing or non-numeric count runs one frame, so "frames abc" runs 1.
                    Engine.Frames(int.TryParse(argument, out int count) ? count : 1);
                    break;
                case "click":
                    Click(argument);
                    break;
                case "key":
                    // The key name is matched ignoring case, so "key space" presses Space;
                    // KeyCode.None is refused, and Enum.TryParse also accepts a numeric string as
                    // a key code.
                    if (Enum.TryParse(argument, true, out KeyCode key) && key != KeyCode.None)
                    {
                        Engine.PressKey(key);
                        Engine.Frame();
                    }
                    else Say("no key " + argument);
                    break;
                case "tap":
                    string[] xy = argument.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                    int hold = 0;
                    // Two numbers leave hold at 0, while a third must be a whole number of at
                    // least 0. X and Y use the invariant culture, so decimals take a dot: "tap
                    // 120.5 300 4" taps at (120.5, 300) holding 4 frames, then runs 6 frames.
                    if ((xy.Length == 2 || xy.Length == 3 && int.TryParse(xy[2], out hold) && hold >= 0)
                        && float.TryParse(xy[0], NumberStyles.Float, CultureInfo.InvariantCulture, out float x)
                        && float.TryParse(xy[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float y))
                    {
                        Engine.Tap(x, y, hold);
                        Engine.Frames(2 + hold);
                    }
                    else Say("tap takes X Y [FRAMES]");
                    break;
                case "show":
                    Show(argument);
                    break;
                case "quit":
                    return false;
                default:
                    Say("unknown command " + words[0] + " (frames N, click PATH, key NAME, tap X Y [FRAMES], show [PATH], quit)");
                    break;
            }
            // Every other command, including one that printed an error, ends the run once the game
            // has asked to quit, for example after a click on a quit button.
            return !Engine.QuitRequested;
        }

        static void Say(string text)
        {
            Engine.Output.WriteLine(text);
            Engine.Output.Flush();
        }

        /// <summary>The loaded scenes' root objects, the DontDestroyOnLoad ones last.</summary>
        static IEnumerable<GameObject> Roots()
        {
            var roots = new List<GameObject>();
            for (int i = 0; i < SceneManager.sceneCount; i++) roots.AddRange(SceneManager.GetSceneAt(i).GetRootGameObjects());
            // The DontDestroyOnLoad roots are found through every Transform's root and then
            // deduplicated, since many transforms share one root. FindObjectsOfType skips inactive
            // objects, so an inactive root in that scene is not listed.
            roots.AddRange(UnityEngine.Object.FindObjectsOfType<Transform>().Select(t => t.root.gameObject)
                .Where(g => g.scene.name == "DontDestroyOnLoad").Distinct());
            return roots;
        }

        /// <summary>
        /// The object at a path of names joined by '/', inactive ones included; "Name[2]" is the third of the
        /// siblings with that name (show prints the index where names repeat).
        /// </summary>
        public static GameObject Find(string path)
        {
            IEnumerable<Transform> level = Roots().Select(r => r.transform);
            Transform found = null;
            // Leading and trailing slashes are dropped, so /Canvas/Play and Canvas/Play name the
            // same object.
            foreach (string part in path.Trim('/').Split('/'))
            {
                string name = part;
                int index = 0;
                int open = part.LastIndexOf('[');
                // For Row[2], the name becomes Row and the index 2. Because open must be above 0,
                // a part that starts with [ stays a literal name. If the number does not parse,
                // TryParse leaves the index at 0 and the whole part is used as the name.
                if (part.EndsWith("]") && open > 0 && int.TryParse(part.Substring(open + 1, part.Length - open - 2), out index))
                    name = part.Substring(0, open);
                // Matching counts inactive siblings too, in child order, which is the same order
                // Show numbers them by.
                found = level.Where(t => t.name == name).Skip(index).FirstOrDefault();
                if (found == null) return null;
                level = found.Cast<Transform>();
            }
            return found?.gameObject;
        }

        static void Click(string path)
        {
            GameObject target = Find(path);
            if (target == null) { Say("no object " + path); return; }
            if (!target.activeInHierarchy) { Say(path + " is not active"); return; }
            Transform hidden = Blocker(target.transform);
            if (hidden != null) { Say(path + " is hidden or blocked by " + hidden.name); return; }
            var selectable = target.GetComponent<Selectable>();
            if (selectable != null && !selectable.IsInteractable()) { Say(path + " is not interactable now"); return; }
            // The event goes straight to the target through ExecuteEvents rather than through a
            // raycast, so the position does not choose which object is clicked.
            var data = new PointerEventData(EventSystem.current) { position = Vector2.zero };
            // Execute returns false when the target object itself has no click handler, because
            // the event does not bubble up to parents.
            if (!ExecuteEvents.Execute(target, data, ExecuteEvents.pointerClickHandler)) { Say("nothing to click at " + path); return; }
            Engine.Frame();
        }

        /// <summary>The object that keeps a click from reaching target: a disabled canvas or raycaster, or a canvas group that blocks no raycasts.</summary>
        static Transform Blocker(Transform target)
        {
            // Walks from the target up to its root and returns the nearest blocking object, so the
            // first object checked is the target itself.
            for (Transform t = target; t != null; t = t.parent)
            {
                var canvas = t.GetComponent<Canvas>();
                if (canvas != null && !canvas.enabled) return t;
                var raycaster = t.GetComponent<GraphicRaycaster>();
                if (raycaster != null && !raycaster.enabled) return t;
                var group = t.GetComponent<CanvasGroup>();
                if (group != null && !group.blocksRaycasts) return t;
            }
            return null;
        }

        static void Show(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                string scene = null;
                foreach (GameObject root in Roots())
                {
                    if (root.scene.name != scene) Say("[" + (scene = root.scene.name) + "]");
                    Show(root, 0);
                }
                return;
            }
            GameObject found = Find(path);
            if (found == null) Say("no object " + path);
            else Show(found, 0);
        }

        /// <summary>
        /// What a map object shows: its iso position, a tinted sprite (an unrevealed area), its screen point (where a tap
        /// lands on it) and the animation its character plays.
        /// </summary>
        static string World(GameObject go)
        {
            string text = "";
            var iso = go.GetComponent<IsoTransform>();
            var renderer = go.GetComponent<SpriteRenderer>();
            // Coordinates print with up to two decimals and trailing zeros dropped: a position of
            // (1.5, 2.0, 0) prints as iso (1.5, 2, 0).
            if (iso != null) text += string.Format(CultureInfo.InvariantCulture, " iso ({0:0.##}, {1:0.##}, {2:0.##})", iso.Position.x, iso.Position.y, iso.Position.z);
            if (renderer != null && renderer.color != Color.white) text += " (tinted)";
            if ((iso != null || renderer != null) && Camera.main != null)
            {
                Vector3 point = Camera.main.WorldToScreenPoint(go.transform.position);
                text += string.Format(CultureInfo.InvariantCulture, " at {0:0},{1:0}", point.x, point.y);
            }
            string animation = go.GetComponent<SkeletonAnimation>()?.AnimationName;
            if (animation != null) text += " <" + animation + ">";
            return text;
        }

        static void Show(GameObject go, int depth)
        {
            if (!go.activeInHierarchy) return;
            // A sprite that is not drawn (a board frame piece the cell does not need) is left out.
            var drawn = go.GetComponent<SpriteRenderer>();
            // A disabled sprite that has children is still printed, so those children stay
            // reachable in the listing.
            if (drawn != null && !drawn.enabled && go.transform.childCount == 0) return;
            string line = new string(' ', depth * 2) + go.name;
            Transform parent = go.transform.parent;
            if (parent != null)
            {
                var twins = parent.Cast<Transform>().Where(t => t.name == go.name).ToList();
                // The bracketed index counts all same-named siblings, inactive ones too, so it is
                // the index Find takes.
                if (twins.Count > 1) line += "[" + twins.IndexOf(go.transform) + "]";
            }
            var text = go.GetComponent<Text>();
            if (text != null && text.enabled) line += " \"" + text.text + "\"";
            // An Image's sprite wins over a SpriteRenderer's sprite when an object has both.
            Sprite sprite = go.GetComponent<Image>()?.sprite ?? drawn?.sprite;
            if (sprite != null) line += " [" + sprite.name + "]";
            var raw = go.GetComponent<RawImage>();
            if (raw != null && raw.enabled && raw.texture != null) line += " [" + raw.texture.name + "]";
            var audio = go.GetComponent<AudioController>();
            if (audio != null)
                line += " (playing: " + string.Join(", ", audio.AudioCategories.SelectMany(c => c.AudioItems).Select(i => i.Name).Where(AudioController.IsPlaying)) + ")";
            var toggle = go.GetComponent<Toggle>();
            if (toggle != null) line += toggle.isOn ? " (on)" : " (off)";
            // Only the object that is itself the blocker gets the mark; its children are printed
            // without it.
            if (Blocker(go.transform) == go.transform) line += " (hidden)";
            Say(line + World(go));
            foreach (Transform child in go.transform) Show(child.gameObject, depth + 1);
        }
    }
}
