/*
 * Builds the loading scene: a canvas with the loading view and its Default/Enter animator, a tips
 * system holding one text prefab per tip, an AsyncSceneLoader, and an installer that passes the
 * view and tips system to the scene context. The installer comes last because its fields point at
 * objects made earlier in Build.
 */
using Fentaza.Dreamscapes;
using UnityEngine;

namespace GamePlayer
{
    /// <summary>
    /// "03-Loading", loaded over the scene it leaves: the loading view with its tips and 1.5 s enter animation, the tips
    /// system, and the AsyncSceneLoader that loads the target scene once the animation has played.
    /// </summary>
    public static class LoadingScene
    {
        static readonly string[] Tips =
        {
            "Tip: match three or more tiles of one kind to clear them.",
            "Tip: boosters chosen before a level help with the hard ones.",
            "Tip: out of moves? You may play on for a few more.",
        };

        public static void Build()
        {
            Canvas canvas = SceneKit.Canvas("LoadingScreen", 200);
            var view = canvas.gameObject.AddComponent<LoadingViewController>();
            SceneKit.Text(canvas.transform, "Title", "Loading...");
            view.tipsContainer = SceneKit.Child(canvas.transform, "Tips").transform;
            var controller = new RuntimeAnimatorController("LoadingScreen");
            controller.AddState("Default");
            // The 1.5 s length of this clip is how long the view plays before the target scene
            // loads.
            controller.AddState("Enter", new AnimationClip("LoadingScreen@Enter", 1.5f));
            view.animator = canvas.gameObject.AddComponent<Animator>();
            view.animator.runtimeAnimatorController = controller;

            var tipsSystem = new GameObject("TipsSystem").AddComponent<TipsSystem>();
            // Tips made here, with no parent, become prefabs the tips system holds rather than
            // objects under the canvas.
            using (Engine.Prefabs())
            {
                // Names run from one, e.g. Tips[0] becomes "Tip1".
                for (int i = 0; i < Tips.Length; i++)
                    tipsSystem.tipsPrefabs.Add(SceneKit.Text(null, "Tip" + (i + 1), Tips[i]).gameObject);
            }

            new GameObject("AsyncSceneLoader").AddComponent<AsyncSceneLoader>();

            var installer = SceneKit.Installer<LoadingSceneInstaller>();
            installer.loadingViewController = view;
            installer.tipsSystem = tipsSystem;
            SceneKit.Context(installer);
        }
    }
}
