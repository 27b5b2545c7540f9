using System.Collections.Generic;
using System.Linq;
using Fentaza.Dreamscapes;
using Fentaza.Dreamscapes.UI;
using RedBlueGames.Tools.TextTyper;
using Spine.Unity;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Zenject;

namespace GamePlayer
{
    /// <summary>
    /// The UI of a scene as its Unity scene and prefabs hold it: the UI prefab (UIModel with its
    /// UIModelSettings, UIEvent, UIHierarchyGenerator with the modal prefab and the modal rows, UIEventHandler,
    /// DialogueUIController and the CanvasGroup that locks input), the window prefabs of the scene in a UISettings asset, and the
    /// UIFrameworkInstaller and UISettingsInstaller on the SceneContext. Every scene also gets the Modal state and window.
    /// </summary>
    public static class UiPrefab
    {
        /// <summary>A state of the scene: its name, how it treats the windows below it, and its windows.</summary>
        public static UIState State(EnumState name, EnumWindowBehavior renderBehavior, params EnumWindowName[] windows)
        {
            return new UIState(name, windows.ToList(), renderBehavior);
        }

        /// <summary>
        /// A window (call inside Engine.Prefabs()): a canvas with a raycaster, its UIWindowBehaviour, and an Animator whose
        /// Enter and Exit states play the window clips (Window@Enter, Window@Exit) for 0.25 s.
        /// </summary>
        public static UIWindowBehaviour Window(Transform parent, string objectName, EnumWindowName name)
        {
            GameObject go = SceneKit.Child(parent, objectName);
            var canvas = go.AddComponent<Canvas>();
            go.AddComponent<GraphicRaycaster>();
            var controller = new RuntimeAnimatorController(objectName);
            controller.AddState("Default");
            controller.AddState("Enter", new AnimationClip("Window@Enter", 0.25f));
            controller.AddState("Exit", new AnimationClip("Window@Exit", 0.25f));
            var animator = go.AddComponent<Animator>();
            animator.runtimeAnimatorController = controller;
            var window = go.AddComponent<UIWindowBehaviour>();
            window.name = name;
            window.canvas = canvas;
            window.windowTweenable = animator;
            return window;
        }

        /// <summary>
        /// Adds the UIFrameworkInstaller and UISettingsInstaller to the scene context, with the UI prefab holding the given
        /// states (the Modal state added) and the window prefabs of the scene (the Modal window added).
        /// </summary>
        public static void Install(SceneContext context, string sceneName, IEnumerable<GameObject> windowPrefabs, params UIState[] states)
        {
            GameObject ui;
            var windows = windowPrefabs.ToList();
            using (Engine.Prefabs())
            {
                ui = new GameObject("UI", typeof(RectTransform));
                var settings = ScriptableObject.CreateInstance<UIModelSettings>();
                settings.states = states.Concat(new[] { State(EnumState.Modal, EnumWindowBehavior.None, EnumWindowName.Modal) }).ToList();
                var model = ui.AddComponent<UIModel>();
                model.uiModelSettings = settings;
                model.canvasGroup = new[] { ui.AddComponent<CanvasGroup>() };
                model.initStateSplash = EnumState.Splash_MainMenu;
                model.initStateEnvironment = EnumState.MainMenu;
                model.initStateMatchThree = EnumState.MatchThree_InGame;
                model.initStatePeriodicChallenge = EnumState.PeriodicChallengeMenu;
                ui.AddComponent<UIEvent>();
                var generator = ui.AddComponent<UIHierarchyGenerator>();
                generator.modalPrefab = ModalPrefab();
                generator.modalWindowStructs = ModalRows();
                ui.AddComponent<UIEventHandler>();
                ui.AddComponent<Dreamscapes.UI.DialogueUIController>();

                var modalWindow = Window(null, "Modal", EnumWindowName.Modal);
                modalWindow.canvas.sortingOrder = 100;
                windows.Add(modalWindow.gameObject);
            }

            var uiSettings = ScriptableObject.CreateInstance<UISettings>();
            uiSettings.sceneWindowGroupStruct = new List<SceneWindowGroupStruct>
            {
                new SceneWindowGroupStruct { sceneName = sceneName, windowGroupPrefabs = windows }
            };
            var settingsInstaller = ScriptableObject.CreateInstance<UISettingsInstaller>();
            settingsInstaller.uiSettings = uiSettings;
            context.ScriptableObjectInstallers.Add(settingsInstaller);

            var framework = context.gameObject.AddComponent<UIFrameworkInstaller>();
            framework.uiPrefab = ui;
            context.Installers.Add(framework);
        }

        /// <summary>
        /// What a cutscene's dialogue clips change: the speaker's portrait and name, and the line typed by the
        /// TextDialogueAnimator (a character every 0.05 s) that a tap on TapArea completes or closes.
        /// </summary>
        public static void Dialogue(Transform parent)
        {
            SceneKit.Image(parent, "Portrait");
            SceneKit.Text(parent, "Name", "");
            Text line = SceneKit.Text(parent, "Line", "");
            line.gameObject.AddComponent<TextTyper>();
            var dialogue = parent.gameObject.AddComponent<TextDialogueAnimator>();
            SceneKit.Set(dialogue, "textDialogueDelay", 0.05f);
            dialogue.textDialogue = new[] { line.gameObject.AddComponent<AnimatedText>() };
            dialogue.buttonHitArea = SceneKit.Button(parent, "TapArea");
            dialogue.eventOnFinishedDialogue = new UnityEvent();
        }

        /// <summary>The modal dialog: title, message, a blocker behind it, close, yes and no buttons, and a portrait.</summary>
        static ModalViewController ModalPrefab()
        {
            GameObject go = SceneKit.Child(null, "ModalDialog");
            var modal = go.AddComponent<ModalViewController>();
            modal.blocker = SceneKit.Button(go.transform, "Blocker");
            modal.title = SceneKit.Text(go.transform, "Title", "");
            modal.message = SceneKit.Text(go.transform, "Message", "");
            modal.closeButton = SceneKit.Button(go.transform, "Close", "X");
            modal.yesButton = SceneKit.Button(go.transform, "Yes", "");
            modal.yesButtonText = modal.yesButton.GetComponentInChildren<Text>(true);
            modal.noButton = SceneKit.Button(go.transform, "No", "");
            modal.noButtonText = modal.noButton.GetComponentInChildren<Text>(true);
            modal.skeletonGraphic = SceneKit.Child(go.transform, "Portrait").AddComponent<SkeletonGraphic>();
            return modal;
        }

        /// <summary>The settings row of each modal id the game asks for.</summary>
        static List<ModalWindowStruct> ModalRows()
        {
            var rows = new List<ModalWindowStruct>
            {
                new ModalWindowStruct
                {
                    id = "choice-mainmenu-quit", modalType = EnumModalType.DialogChoice, title = "UI-new/modal/title/quit",
                    yesButtonString = "UI-new/modal/button/yes", noButtonString = "UI-new/modal/button/no"
                }
            };
            foreach (string id in new[] { "notif-no-connection", "notif-IAP-failed", "notif-IAP-success", "notif-ads-failed" })
                rows.Add(new ModalWindowStruct { id = id, modalType = EnumModalType.Notification, lifetime = 3f });
            return rows;
        }
    }
}
