/*
 * Drives the splash UI state machine. UIModel holds the active state and a previous-state stack,
 * and UIEvent.TriggerChangeActiveState asks for GoToState, PushState or PopState. Each screen is a
 * Canvas whose enabled flag tells whether it shows. Escape acts as the back button, buttons are
 * clicked by hierarchy path, and modals open as the Modal state with a ModalStruct id and
 * handlers. Most steps wait 60 frames so that enter and exit animations finish. States that are
 * not registered and unknown modal ids are reported in Engine.Errors.
 */
using Fentaza.Dreamscapes;
using Fentaza.Dreamscapes.UI;
using GamePlayer;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Zenject;

namespace Game.Tests
{
    /// <summary>J2–J5: the splash menu, the way home through the loading screen, screens and the back button, modals; the UI rules under them.</summary>
    public class UiTests
    {
        const string Ui = "SceneContext/UI(Clone)";
        const string Menu = Ui + "/Splash(Clone)/MainMenu";
        const string Quit = Ui + "/Splash(Clone)/QuitConfirmation";
        const string Intro = Ui + "/Splash(Clone)/IntroCutscene";
        const string Dialog = Ui + "/Modal(Clone)/ModalDialog(Clone)";

        /// <summary>
        /// Both are looked up again on each call, so they reach the objects of the current run.
        /// </summary>
        static UIModel Model() { return Object.FindObjectOfType<UIModel>(); }
        static UIEvent Event() { return Object.FindObjectOfType<UIEvent>(); }
        static bool Shown(string path) { return Player.Find(path).GetComponent<Canvas>().enabled; }

        /// <summary>Boots and waits on the splash menu until its window has entered.</summary>
        static PlayerHarness Splash()
        {
            // The 60 frames let the menu window finish entering before a test acts.
            var game = new PlayerHarness().Boot();
            game.Run("frames 60");
            Assert.Equal("02-Splash", SceneManager.GetActiveScene().name);
            return game;
        }

        [Fact]
        public void SplashBackAsksToQuitCancelHidesItAndOkQuits()
        {
            using (var game = Splash())
            {
                string shown = game.Run("show " + Menu);
                Assert.Contains("Text \"Play\"", shown);
                Assert.False(Shown(Quit));

                game.Run("key Escape", "frames 60");
                Assert.Equal(EnumState.Splash_Quit, Model().activeState.Name);
                Assert.Contains("Message \"Quit the game?\"", game.Run("show " + Quit));
                Assert.True(Shown(Quit));
                Assert.False(Shown(Menu));

                game.Run("click " + Quit + "/Cancel", "frames 60");
                Assert.Equal(EnumState.Splash_MainMenu, Model().activeState.Name);
                Assert.False(Shown(Quit));
                Assert.True(Shown(Menu));
                // Cancel only pops back to the menu; quitting needs OK.
                Assert.False(Engine.QuitRequested);

                game.Run("key Escape", "frames 60", "click " + Quit + "/OK");
                Assert.True(Engine.QuitRequested);
                Assert.Empty(Engine.Errors);
            }
        }

        [Fact]
        public void PlayGoesThroughTheIntroAndTheLoadingScreenHome()
        {
            using (var game = Splash())
            {
                game.Run("click " + Menu + "/Play", "frames 60");
                Assert.Equal(EnumState.Splash_IntroCutscene, Model().activeState.Name);
                Assert.True(Shown(Intro));
                Assert.False(Shown(Menu));

                // The intro has three lines; each tap after 200 frames moves to the next, and the
                // last one leads to the loading scene.
                for (int line = 0; line < 3; line++) game.Run("frames 200", "click " + Intro + "/TapArea");
                game.Run("frames 90");
                Assert.True(SceneManager.GetSceneByName("03-Loading").isLoaded);
                // The loading screen shows one of Tip1, Tip2 or Tip3, with text starting "Tip: ".
                Assert.Matches("Tip[123]\\(Clone\\) \"Tip: ", game.Run("show LoadingScreen/Tips"));

                game.Run("frames 120");
                Assert.Equal("04-Environment", SceneManager.GetActiveScene().name);
                // By now both the loading scene and the splash scene must be unloaded, leaving
                // only the environment.
                Assert.False(SceneManager.GetSceneByName("03-Loading").isLoaded);
                Assert.False(SceneManager.GetSceneByName("02-Splash").isLoaded);
                Assert.Empty(Engine.Errors);
            }
        }

        [Fact]
        public void BackInTheIntroSkipsItAndGoesHome()
        {
            using (var game = Splash())
            {
                // This stays null if the signal never fires, and Assert.True fails on null as well
                // as on false.
                bool? skipped = null;
                ProjectContext.Instance.Container.Resolve<GlobalSignal.IntroCutsceneFinishedSignal>().Listen(isSkipped => skipped = isSkipped);
                game.Run("click " + Menu + "/Play", "frames 30", "key Escape");
                Assert.True(skipped);
                game.Run("frames 150");
                Assert.Equal("04-Environment", SceneManager.GetActiveScene().name);
            }
        }

        [Fact]
        public void ButtonGoesToItsStateAfterTheAnimationsLockingInputAndBackPops()
        {
            using (var game = Splash())
            {
                // Five frames after the click, the state is already Splash_Quit but the screens
                // have not swapped yet. The UI's CanvasGroup blocks input until they do.
                game.Run("click " + Menu + "/Quit", "frames 5");
                Assert.Equal(EnumState.Splash_Quit, Model().activeState.Name);
                Assert.True(Shown(Menu));
                Assert.False(Shown(Quit));
                Assert.False(Player.Find(Ui).GetComponent<CanvasGroup>().interactable);

                // This click comes while input is blocked, so it is ignored: 55 frames later the
                // state is still Splash_Quit.
                game.Run("click " + Menu + "/Play", "frames 55");
                Assert.Equal(EnumState.Splash_Quit, Model().activeState.Name);
                Assert.False(Shown(Menu));
                Assert.True(Shown(Quit));
                Assert.True(Player.Find(Ui).GetComponent<CanvasGroup>().interactable);

                game.Run("key Escape", "frames 60");
                Assert.Equal(EnumState.Splash_MainMenu, Model().activeState.Name);
                Assert.True(Shown(Menu));
                Assert.False(Shown(Quit));
                Assert.Empty(Engine.Errors);
            }
        }

        [Fact]
        public void ModalAskedForByIdShowsItsTextsAndEachButtonRunsItsHandlerAndClosesIt()
        {
            using (var game = Splash())
            {
                string ran = "";
                foreach (string button in new[] { "Yes", "No", "Close" })
                {
                    // The handlers are given as close, yes, no. Clicking Yes, No, then Close must
                    // run them in that order, which is what the final check on ran expects. Each
                    // handler pops the state itself.
                    Event().TriggerChangeActiveState(EnumButtonBehavior.GoToState, EnumState.Modal, new ModalStruct("choice-mainmenu-quit",
                        () => { ran += "close "; Event().TriggerChangeActiveState(EnumButtonBehavior.PopState); },
                        () => { ran += "yes "; Event().TriggerChangeActiveState(EnumButtonBehavior.PopState); },
                        () => { ran += "no "; Event().TriggerChangeActiveState(EnumButtonBehavior.PopState); }));
                    string shown = game.Run("frames 60", "show " + Dialog);
                    Assert.Contains("Title \"Quit\"", shown);
                    Assert.Contains("Message \"Do you want to quit the game?\"", shown);
                    Assert.Contains("Text \"Yes\"", shown);
                    Assert.Contains("Text \"No\"", shown);

                    game.Run("click " + Dialog + "/" + button, "frames 60");
                    // Once a button is pressed, the dialog object is gone, not just hidden, and
                    // the Modal canvas is disabled.
                    Assert.Null(Player.Find(Dialog));
                    Assert.Equal(EnumState.Splash_MainMenu, Model().activeState.Name);
                    Assert.False(Shown(Ui + "/Modal(Clone)"));
                }
                Assert.Equal("yes no close ", ran);
                Assert.Empty(Engine.Errors);
            }
        }

        [Fact]
        public void GoingToAStateInTheStackDropsTheOnesAboveAndPopAtTheBottomOrToAnUnknownStateChangesNothing()
        {
            using (var game = Splash())
            {
                Event().TriggerChangeActiveState(EnumButtonBehavior.GoToState, EnumState.Splash_Quit);
                game.Run("frames 60");
                // Pushing keeps Splash_Quit on the stack beneath the intro.
                Event().TriggerChangeActiveState(EnumButtonBehavior.PushState, EnumState.Splash_IntroCutscene);
                game.Run("frames 60");
                Assert.Equal(EnumState.Splash_Quit, Model().prevStateStack.Name);

                // Going to the menu empties the stack, so it then reads None.
                Event().TriggerChangeActiveState(EnumButtonBehavior.GoToState, EnumState.Splash_MainMenu);
                game.Run("frames 60");
                Assert.Equal(EnumState.Splash_MainMenu, Model().activeState.Name);
                Assert.Equal(EnumState.None, Model().prevStateStack.Name);
                Assert.True(Shown(Menu));
                Assert.False(Shown(Quit));
                Assert.False(Shown(Intro));

                // Both a pop at the bottom of the stack and a GoTo to the unregistered IAP_Shop
                // are refused with an error. Exactly two errors show that each failed call logs
                // once.
                Event().TriggerChangeActiveState(EnumButtonBehavior.PopState);
                Event().TriggerChangeActiveState(EnumButtonBehavior.GoToState, EnumState.IAP_Shop);
                game.Run("frames 60");
                Assert.Equal(EnumState.Splash_MainMenu, Model().activeState.Name);
                Assert.True(Shown(Menu));
                Assert.Equal(2, Engine.Errors.Count);
                Assert.All(Engine.Errors, error => Assert.Contains("has not been registered in UIModel", error));
            }
        }

        [Fact]
        public void BackInAModalRunsItsCloseHandlerAndLeavesTheModalStateOnceAndIsIgnoredWhileTheBackButtonIsOff()
        {
            using (var game = Splash())
            {
                int closed = 0;
                Event().TriggerChangeActiveState(EnumButtonBehavior.GoToState, EnumState.Modal, new ModalStruct("choice-mainmenu-quit",
                    () => { closed++; Event().TriggerChangeActiveState(EnumButtonBehavior.PopState); }));
                game.Run("frames 60");
                var bookKeeping = ProjectContext.Instance.Container.Resolve<BookKeepingUiData>();
                // With the back button off, Escape leaves the modal open and its close handler
                // does not run.
                bookKeeping.IsBackButtonEnabled = false;
                game.Run("key Escape", "frames 60");
                Assert.Equal(EnumState.Modal, Model().activeState.Name);
                Assert.NotNull(Player.Find(Dialog));

                bookKeeping.IsBackButtonEnabled = true;
                game.Run("key Escape", "frames 60");
                Assert.Equal(1, closed);
                Assert.Null(Player.Find(Dialog));
                Assert.Equal(EnumState.Splash_MainMenu, Model().activeState.Name);

                // A modal with no handlers still closes on Escape and returns to the menu.
                Event().TriggerChangeActiveState(EnumButtonBehavior.GoToState, EnumState.Modal, new ModalStruct("notif-IAP-failed"));
                game.Run("frames 30", "key Escape", "frames 60");
                Assert.Null(Player.Find(Dialog));
                Assert.Equal(EnumState.Splash_MainMenu, Model().activeState.Name);
                Assert.Empty(Engine.Errors);
            }
        }

        [Fact]
        public void NotificationClosesItselfAfterItsLifetimeAndAnUnknownModalIdIsReported()
        {
            using (var game = Splash())
            {
                Event().TriggerChangeActiveState(EnumButtonBehavior.GoToState, EnumState.Modal, new ModalStruct("notif-no-connection", null, null, null));
                Assert.Contains("Message \"No internet connection.\"", game.Run("frames 60", "show " + Dialog));
                // A notification closes on its own once its lifetime runs out, here within 150
                // frames.
                game.Run("frames 150");
                Assert.Null(Player.Find(Dialog));
                Assert.Equal(EnumState.Splash_MainMenu, Model().activeState.Name);

                // An unknown id shows no dialog, and the reported error names the id.
                Event().TriggerChangeActiveState(EnumButtonBehavior.GoToState, EnumState.Modal, new ModalStruct("no-such-modal"));
                game.Run("frames 60");
                Assert.Null(Player.Find(Dialog));
                Assert.Contains(Engine.Errors, error => error.Contains("no-such-modal"));
            }
        }
    }
}
