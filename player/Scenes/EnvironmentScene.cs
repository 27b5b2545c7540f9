using Fentaza.Dreamscapes.UI;
using UnityEngine;
using UnityEngine.UI;

namespace GamePlayer
{
    /// <summary>
    /// "04-Environment", as far as playing a level needs it: the home menu (MainMenu) whose Play opens the loadout of
    /// the player's current level (UIOpenLoadout), and the loadout window (Generic_Loadout) whose Play loads the level
    /// through the loading screen.
    /// </summary>
    public static class EnvironmentScene
    {
        public static void Build()
        {
            SceneKit.EventSystem();
            GameObject home;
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
            }

            UiPrefab.Install(SceneKit.Context(), "04-Environment", new[] { home },
                UiPrefab.State(EnumState.MainMenu, EnumWindowBehavior.Replace, EnumWindowName.MainMenu),
                UiPrefab.State(EnumState.Generic_Loadout, EnumWindowBehavior.None, EnumWindowName.Generic_Loadout));
        }
    }
}
