using UnityEngine;
using UnityEngine.UI;

namespace GamePlayer
{
    /// <summary>
    /// "01-Disclaimer": the language settles here, then the splash loads. Holds the disclaimer, warning and
    /// suggestion windows, the quit confirmation, the language picker (one row per language) and the spinner.
    /// </summary>
    public static class DisclaimerScene
    {
        public static void Build()
        {
            // The audio manager is built here, in the first scene, so that this scene's context
            // injects it.
            AudioObjects.Build();
            SceneKit.EventSystem();
            Canvas canvas = SceneKit.Canvas("Canvas");
            Transform root = canvas.transform;

            var controller = new GameObject("DisclaimerSceneController").AddComponent<DisclaimerSceneController>();

            // All three windows start inactive.
            GameObject disclaimer = SceneKit.Child(root, "DisclaimerWindow", false);
            controller.disclaimerWindow = disclaimer.AddComponent<UIDisclaimerWindow>();
            controller.disclaimerWindow.okButton = SceneKit.Button(disclaimer.transform, "OK", "OK");
            controller.disclaimerWindow.closeButton = SceneKit.Button(disclaimer.transform, "Close", "X");

            GameObject warning = SceneKit.Child(root, "WarningWindow", false);
            controller.warningWindow = warning.AddComponent<UIWarningWindow>();
            controller.warningWindow.okButton = SceneKit.Button(warning.transform, "OK", "OK");
            controller.warningWindow.closeButton = SceneKit.Button(warning.transform, "Close", "X");

            GameObject suggestion = SceneKit.Child(root, "SuggestionWindow", false);
            controller.suggestionWindow = suggestion.AddComponent<UISuggestionWindow>();
            controller.suggestionWindow.gotoSettingsButton = SceneKit.Button(suggestion.transform, "GoToSettings", "Settings");
            controller.suggestionWindow.closeButton = SceneKit.Button(suggestion.transform, "Close", "X");

            // A canvas of its own, which the view controller is given as its canvas.
            Canvas quitCanvas = SceneKit.Canvas("QuitConfirmation", 10);
            var quit = quitCanvas.gameObject.AddComponent<SplashQuitConfirmationViewController>();
            quit.canvas = quitCanvas;
            SceneKit.Text(quitCanvas.transform, "Message", "Quit the game?");
            quit.buttonOk = SceneKit.Button(quitCanvas.transform, "OK", "OK");
            quit.buttonCancel = SceneKit.Button(quitCanvas.transform, "Cancel", "Cancel");
            quit.buttonClose = SceneKit.Button(quitCanvas.transform, "Close", "X");
            controller.quitConfirmationViewController = quit;

            GameObject picker = SceneKit.Child(root, "ChangeLanguageWindow", false);
            var window = picker.AddComponent<UIChangeLanguageWindow>();
            window.toggleLanguageGroup = picker.AddComponent<ToggleGroup>();
            SceneKit.Text(picker.transform, "Title", "Language");
            window.layoutElementContainer = SceneKit.Child(picker.transform, "Languages").transform;
            window.buttonOK = SceneKit.Button(picker.transform, "OK", "OK");
            window.buttonClose = SceneKit.Button(picker.transform, "Close", "X");
            window.changeLanguageLayoutElementPrefab = LanguageRow<UIChangeLanguageLayoutElement>();
            controller.changeLanguageWindow = window;

            // The spinner starts hidden.
            controller.widgetSpinner = SceneKit.Image(root, "Spinner", "UI/Spinner").gameObject;
            controller.widgetSpinner.SetActive(false);

            SceneKit.Context();
        }

        /// <summary>The prefab of one language row (here and in the home's picker): a toggle with the language's flag and name, and its on and off panels, on the row view T.</summary>
        internal static GameObject LanguageRow<T>() where T : Component
        {
            // Made inside the prefab scope, the row is a template that language rows are made
            // from, not an object of the scene.
            using (Engine.Prefabs())
            {
                Toggle toggle = SceneKit.Toggle(null, "LanguageRow");
                var row = toggle.gameObject.AddComponent<T>();
                // These strings are the row view's field names, so every T used here needs fields
                // with these names.
                SceneKit.Set(row, "toggleLanguage", toggle);
                SceneKit.Set(row, "imageLanguageIcon", SceneKit.Image(toggle.transform, "Flag"));
                SceneKit.Set(row, "textLanguageName", SceneKit.Text(toggle.transform, "Name", ""));
                // "Selected" starts inactive and "NotSelected" active.
                SceneKit.Set(row, "activePanel", SceneKit.Child(toggle.transform, "Selected", false));
                SceneKit.Set(row, "inactivePanel", SceneKit.Child(toggle.transform, "NotSelected"));
                return toggle.gameObject;
            }
        }
    }
}
