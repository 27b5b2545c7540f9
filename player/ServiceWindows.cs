using Fentaza.Dreamscapes.Audio;
using Fentaza.Dreamscapes.UI;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace GamePlayer
{
    /// <summary>
    /// The windows the services open in the home and level scenes: the coin shop (IAP_Shop: Items made from a row
    /// template with Name, Price and Discount, Restore, Close) and the lives window (Lives: a title, Shop and Close).
    /// </summary>
    public static class ServiceWindows
    {
        /// <summary>Builds the windows under parent (call inside Engine.Prefabs()) and returns their states.</summary>
        public static UIState[] Build(Transform parent)
        {
            UIWindowBehaviour shop = UiPrefab.Window(parent, "Shop", EnumWindowName.IAP_Shop);
            var controller = shop.gameObject.AddComponent<IAPShopViewController>();
            controller.itemContainer = SceneKit.Child(shop.transform, "Items").transform;
            controller.itemTemplate = SceneKit.Button(shop.transform, "ItemTemplate");
            foreach (string part in new[] { "Name", "Price", "Discount" }) SceneKit.Text(controller.itemTemplate.transform, part, "");
            controller.itemTemplate.gameObject.SetActive(false);
            controller.buttonRestore = SceneKit.Button(shop.transform, "Restore", "Restore");
            NavigationButton(shop.transform, "Close", EnumButtonBehavior.PopState, EnumState.None);

            UIWindowBehaviour lives = UiPrefab.Window(parent, "Lives", EnumWindowName.Lives);
            SceneKit.Text(lives.transform, "Title", "No lives left");
            NavigationButton(lives.transform, "Shop", EnumButtonBehavior.GoToState, EnumState.IAP_Shop);
            NavigationButton(lives.transform, "Close", EnumButtonBehavior.PopState, EnumState.None);

            return new[]
            {
                UiPrefab.State(EnumState.IAP_Shop, EnumWindowBehavior.None, EnumWindowName.IAP_Shop),
                UiPrefab.State(EnumState.Lives, EnumWindowBehavior.None, EnumWindowName.Lives),
            };
        }

        /// <summary>
        /// Builds the home's level download windows under parent (call inside Engine.Prefabs()): LevelDownloading (the
        /// ProgressBar slider and the Info text) and LevelDownloading_Failed (a message and OK); returns their states.
        /// </summary>
        public static UIState[] LevelDownload(Transform parent)
        {
            UIWindowBehaviour downloading = UiPrefab.Window(parent, "LevelDownloading", EnumWindowName.LevelDownloading);
            var progress = downloading.gameObject.AddComponent<DownloadingLevelsViewController>();
            SceneKit.Set(progress, "progressBar", SceneKit.Child(downloading.transform, "ProgressBar").AddComponent<Slider>());
            SceneKit.Set(progress, "textInfo", SceneKit.Text(downloading.transform, "Info", ""));

            UIWindowBehaviour failed = UiPrefab.Window(parent, "LevelDownloadingFailed", EnumWindowName.LevelDownloading_Failed);
            SceneKit.Text(failed.transform, "Message", "The new levels could not be downloaded.");
            SceneKit.Set(failed.gameObject.AddComponent<DownlaadingLevelsFailedWindowViewController>(), "okButton", SceneKit.Button(failed.transform, "OK", "OK"));

            return new[]
            {
                UiPrefab.State(EnumState.LevelDownloading, EnumWindowBehavior.None, EnumWindowName.LevelDownloading),
                UiPrefab.State(EnumState.LevelDownloading_Failed, EnumWindowBehavior.None, EnumWindowName.LevelDownloading_Failed),
            };
        }

        /// <summary>The loadout window (Generic_Loadout) of a level: its title, Play and Close.</summary>
        public static void Loadout(Transform parent)
        {
            UIWindowBehaviour loadout = UiPrefab.Window(parent, "Loadout", EnumWindowName.Generic_Loadout);
            var window = loadout.gameObject.AddComponent<CanvasGUILoadoutBooster>();
            window.textTitle = SceneKit.Text(loadout.transform, "Title", "");
            window.buttonPlay = SceneKit.Button(loadout.transform, "Play", "Play");
            window.buttonClose = SceneKit.Button(loadout.transform, "Close", "X");
        }

        /// <summary>A window with its title and a button that moves the UI (by default Close, which pops its state); returns the title.</summary>
        internal static Text Notice(Transform parent, string objectName, EnumWindowName name, string title, string button = "Close",
            EnumButtonBehavior behavior = EnumButtonBehavior.PopState, EnumState target = EnumState.None)
        {
            UIWindowBehaviour notice = UiPrefab.Window(parent, objectName, name);
            Text text = SceneKit.Text(notice.transform, "Title", title);
            NavigationButton(notice.transform, button, behavior, target);
            return text;
        }

        /// <summary>A button that moves the UI (UIButtonBehaviour) with the window's open or close sound.</summary>
        internal static Button NavigationButton(Transform parent, string name, EnumButtonBehavior behavior, EnumState target)
        {
            Button button = SceneKit.Button(parent, name, name == "Close" ? "X" : name);
            var navigation = button.gameObject.AddComponent<UIButtonBehaviour>();
            navigation.button = button;
            navigation.stateTransitionBehavior = behavior;
            navigation.targetState = target;
            UIAudioControlManager sounds = AudioControlManager.Instance.uiAudioManager;
            button.onClick.AddPersistentListener(behavior == EnumButtonBehavior.PopState ? sounds.PlayCloseMenuSound : (UnityAction)sounds.PlayOpenMenuSound);
            return button;
        }
    }
}
