using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Fentaza.Dreamscapes.UI;
using GamePlayer;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Zenject;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>
    /// Starts the player in this process on a fresh data folder and captures what it prints. The engine's
    /// state is static, so each test boots anew (Player.Boot resets the engine).
    /// </summary>
    public sealed class PlayerHarness : IDisposable
    {
        internal const string Home = "SceneContext/UI(Clone)/Home(Clone)";

        internal static T Project<T>() { return ProjectContext.Instance.Container.Resolve<T>(); }

        internal static T Scene<T>() { return UnityEngine.Object.FindObjectOfType<SceneContext>().Container.Resolve<T>(); }

        internal static EnumState UiState { get { return UnityEngine.Object.FindObjectOfType<UIModel>().activeState.Name; } }

        readonly StringWriter output = new StringWriter();
        readonly string previousLang = Environment.GetEnvironmentVariable("LANG");

        public string DataDir { get; } = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

        public PlayerHarness(string lang = "en_US.UTF-8")
        {
            Environment.SetEnvironmentVariable("LANG", lang);
            Engine.Output = output;
        }

        public string Output { get { return output.ToString(); } }

        public PlayerHarness Boot()
        {
            Player.Boot(DataDir);
            return this;
        }

        /// <summary>Writes the save (the player data file's text) that the next boot reads.</summary>
        public PlayerHarness Saved(string playerData)
        {
            Directory.CreateDirectory(DataDir);
            File.WriteAllText(Path.Combine(DataDir, "PlayerData.json"), playerData);
            return this;
        }

        /// <summary>Boots, opens the home and closes the welcome announcement that the popup queue shows.</summary>
        public PlayerHarness BootHome()
        {
            Boot();
            SceneManager.LoadScene("04-Environment");
            Run("frames 150", "click " + Home + "/Announcement/Close", "frames 60");
            return this;
        }

        /// <summary>Runs the commands and returns what they printed.</summary>
        public string Run(params string[] commands)
        {
            int start = output.GetStringBuilder().Length;
            foreach (string command in commands) Player.Execute(command);
            return output.ToString().Substring(start);
        }

        public void Dispose()
        {
            Engine.Reset();
            // As in a new process, no scene load is under way (a test may end in the middle of one).
            SceneLoaderWrapper.isLoading = false;
            typeof(SceneLoaderWrapper).GetField("targetLoadingSceneName", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, "");
            // Nor has a static event a handler (a test may end with a state waiting on one, as for the area restored window).
            foreach (Type type in typeof(SceneLoaderWrapper).Assembly.GetTypes().Where(t => !t.ContainsGenericParameters))
                foreach (EventInfo e in type.GetEvents(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                    type.GetField(e.Name, BindingFlags.Static | BindingFlags.NonPublic)?.SetValue(null, null);
            Engine.Output = Console.Out;
            Environment.SetEnvironmentVariable("LANG", previousLang);
            if (Directory.Exists(DataDir)) Directory.Delete(DataDir, true);
        }
    }
}
