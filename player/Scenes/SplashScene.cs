/*
 * Builds the splash scene's UI: one "Splash" object holding three windows (intro cutscene, main
 * menu, quit confirmation), then installs it with one state per window. Play calls the intro
 * view's handler directly, while Quit moves the UI to the quit state through a UIButtonBehaviour.
 * The windows are created inside the Engine.Prefabs() scope, and Install runs after that scope
 * ends.
 */
using Fentaza.Dreamscapes;
using Fentaza.Dreamscapes.UI;
using Slate;
using UnityEngine;
using UnityEngine.UI;

namespace GamePlayer
{
    /// <summary>
    /// "02-Splash": the UI starts on the splash menu (Play, Quit). Play starts the intro cutscene (ViewIntroCutscene,
    /// GameIniator), then the loading screen takes the game home; back on the menu asks to quit, in the intro skips it.
    /// </summary>
    public static class SplashScene
    {
        public static void Build()
        {
            SceneKit.EventSystem();
            // Declared outside the using block so the finished hierarchy can still be passed to
            // Install once the scope has closed.
            GameObject splash;
            using (Engine.Prefabs())
            {
                splash = SceneKit.Child(null, "Splash");

                UIWindowBehaviour intro = UiPrefab.Window(splash.transform, "IntroCutscene", EnumWindowName.Splash_IntroCutscene);
                var view = intro.gameObject.AddComponent<ViewIntroCutscene>();
                // The Cutscene is added to the same object as the view, which keeps it in its
                // cutscene field.
                view.cutscene = intro.gameObject.AddComponent<Cutscene>();
                SceneKit.Image(intro.transform, "Picture");
                UiPrefab.Dialogue(intro.transform);

                UIWindowBehaviour menu = UiPrefab.Window(splash.transform, "MainMenu", EnumWindowName.Splash_MainMenu);
                Button play = SceneKit.Button(menu.transform, "Play", "Play");
                // Play is wired to the intro view's handler and, unlike Quit, gets no
                // UIButtonBehaviour.
                play.onClick.AddPersistentListener(view.OnPlayButtonClicked);
                Button quit = SceneKit.Button(menu.transform, "Quit", "Quit");
                var toQuit = quit.gameObject.AddComponent<UIButtonBehaviour>();
                toQuit.button = quit;
                toQuit.stateTransitionBehavior = EnumButtonBehavior.GoToState;
                // Splash_Quit is paired with the QuitConfirmation window in the Install call
                // below.
                toQuit.targetState = EnumState.Splash_Quit;

                UIWindowBehaviour quitWindow = UiPrefab.Window(splash.transform, "QuitConfirmation", EnumWindowName.Splash_Quit);
                var confirmation = quitWindow.gameObject.AddComponent<SplashQuitConfirmationViewController>();
                confirmation.canvas = quitWindow.canvas;
                SceneKit.Text(quitWindow.transform, "Message", "Quit the game?");
                confirmation.buttonOk = SceneKit.Button(quitWindow.transform, "OK", "OK");
                confirmation.buttonCancel = SceneKit.Button(quitWindow.transform, "Cancel", "Cancel");
                confirmation.buttonClose = SceneKit.Button(quitWindow.transform, "Close", "X");
            }

            // Each state is paired with its window name, and all three use Replace, whereas the
            // service windows' states use None.
            UiPrefab.Install(SceneKit.Context(), "02-Splash", new[] { splash },
                UiPrefab.State(EnumState.Splash_MainMenu, EnumWindowBehavior.Replace, EnumWindowName.Splash_MainMenu),
                UiPrefab.State(EnumState.Splash_Quit, EnumWindowBehavior.Replace, EnumWindowName.Splash_Quit),
                UiPrefab.State(EnumState.Splash_IntroCutscene, EnumWindowBehavior.Replace, EnumWindowName.Splash_IntroCutscene));
        }
    }
}
