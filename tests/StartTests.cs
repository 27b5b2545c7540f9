/*
 * Boots through PlayerHarness with a system locale string and checks the chosen language, the
 * scene reached and what the save file holds. Other tests call LocalizationSystem and
 * PlayerStateDataMutator directly. Resolve takes services from the Zenject project container, so
 * it needs a booted game.
 */
using System.IO;
using Fentaza.Dreamscapes;
using I2.Loc;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Zenject;

namespace Game.Tests
{
    /// <summary>J1: the first start settles the language and opens the splash; the rules and player data under it.</summary>
    public class StartTests
    {
        static T Resolve<T>() { return ProjectContext.Instance.Container.Resolve<T>(); }

        [Fact]
        public void KnownSystemLanguageIsSetWithoutAskingAndSplashLoads()
        {
            // The French locale is recognised, so no picker opens; the language is set and written
            // to the save before the splash.
            using (var game = new PlayerHarness("fr_FR.UTF-8").Boot())
            {
                game.Run("frames 5");
                Assert.Equal("02-Splash", SceneManager.GetActiveScene().name);
                Assert.Equal("fr-FR", LocalizationManager.CurrentLanguage);
                Assert.Contains("fr-FR", File.ReadAllText(Path.Combine(game.DataDir, PlayerDataManager.FileName)));
                Assert.Empty(Engine.Errors);
            }
        }

        [Fact]
        public void PickedLanguageIsSavedAndTheNextStartSkipsThePicker()
        {
            // For this locale a picker opens with three rows, and row [2] is es-ES.
            using (var game = new PlayerHarness("de_DE.UTF-8").Boot())
            {
                string shown = game.Run("frames 3", "show Canvas/ChangeLanguageWindow/Languages");
                Assert.Equal(3, shown.Split("LanguageRow(Clone)").Length - 1);
                game.Run("click Canvas/ChangeLanguageWindow/Languages/LanguageRow(Clone)[2]", "click Canvas/ChangeLanguageWindow/OK", "frames 3");
                Assert.Equal("02-Splash", SceneManager.GetActiveScene().name);
                Assert.Equal("es-ES", LocalizationManager.CurrentLanguage);

                // Rebooting the same harness reads the saved choice, so the splash comes straight
                // up in es-ES.
                game.Boot().Run("frames 3");
                Assert.Equal("02-Splash", SceneManager.GetActiveScene().name);
                Assert.Equal("es-ES", LocalizationManager.CurrentLanguage);
            }
        }

        [Fact]
        public void ClosingThePickerKeepsTheFallbackLanguage()
        {
            using (var game = new PlayerHarness("de_DE.UTF-8").Boot())
            {
                // Row [1] is selected but the window is closed instead of confirmed, so the
                // selection is not applied.
                game.Run("frames 3", "click Canvas/ChangeLanguageWindow/Languages/LanguageRow(Clone)[1]", "click Canvas/ChangeLanguageWindow/Close", "frames 3");
                Assert.Equal("02-Splash", SceneManager.GetActiveScene().name);
                Assert.Equal(LocalizationSystem.defaultLanguage, LocalizationManager.CurrentLanguage);
            }
        }

        [Fact]
        public void UnknownLanguageCodeFallsBackToTheDefaultWithoutSavingIt()
        {
            using (var game = new PlayerHarness().Boot())
            {
                var mutator = Resolve<PlayerStateDataMutator>();
                var localization = Resolve<LocalizationSystem>();
                // An unknown code leaves fr-FR as the saved language, while the live language
                // falls back to the default.
                localization.SetLanguage("fr-FR");
                localization.SetLanguage("xx-XX");
                Assert.Equal("fr-FR", mutator.GetSafeCurrentLanguage());
                Assert.Equal(LocalizationSystem.defaultLanguage, LocalizationManager.CurrentLanguage);

                // An empty saved string counts as not saved, and the safe getter then returns the
                // default.
                Resolve<PlayerStateData>().currentLanguage.Value = "";
                Assert.False(mutator.IsLanguageSaved());
                Assert.Equal(LocalizationSystem.defaultLanguage, mutator.GetSafeCurrentLanguage());
            }
        }

        [Fact]
        public void UnreadableSaveStartsAnew()
        {
            // The harness is not booted until the corrupt file is in place.
            using (var game = new PlayerHarness())
            {
                Directory.CreateDirectory(game.DataDir);
                File.WriteAllText(Path.Combine(game.DataDir, PlayerDataManager.FileName), "{ not json");
                game.Boot();
                // A fresh player starts at level 1, and the unreadable save is reported through
                // Engine.Errors instead of stopping the boot.
                Assert.Equal(1, (int)Resolve<PlayerStateData>().level.Value);
                Assert.Contains(Engine.Errors, e => e.Contains("Unreadable save"));
            }
        }
    }
}
