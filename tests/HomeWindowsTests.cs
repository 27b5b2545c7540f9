using System.IO;
using Fentaza.Dreamscapes;
using Fentaza.Dreamscapes.UI;
using Xunit;
using Zenject;

namespace Game.Tests
{
    /// <summary>J32–J36: the home's popup queue, announcements, settings windows, day complete and notifications.</summary>
    public class HomeWindowsTests
    {
        const string Home = "SceneContext/UI(Clone)/Home(Clone)";

        static T Project<T>() { return ProjectContext.Instance.Container.Resolve<T>(); }

        static T Scene<T>() { return UnityEngine.Object.FindObjectOfType<SceneContext>().Container.Resolve<T>(); }

        static EnumState State() { return UnityEngine.Object.FindObjectOfType<UIModel>().activeState.Name; }

        /// <summary>Opens the announcement window on the first local or remote announcement, as the home queue does.</summary>
        static void OpenAnnouncement(PlayerHarness game, bool local)
        {
            if (local) Project<BookKeepingLoadData>().ApplyLocalAnnouncement();
            else Project<BookKeepingLoadData>().ApplyAnnouncement();
            Scene<UIEvent>().TriggerChangeActiveState(EnumButtonBehavior.GoToState, EnumState.MainMenu_Announcement);
            game.Run("frames 30");
        }

        [Fact]
        public void AnnouncementShowsItsBannerInTheCurrentLanguageAndRunsItsAction()
        {
            using (var game = new PlayerHarness("fr_FR.UTF-8").Boot())
            {
                ServicesTests.GoHome(game);
                OpenAnnouncement(game, true);
                Assert.Contains("Picture [Announcement Local Data/Textures/welcome-fr]", game.Run("show " + Home + "/Announcement"));
                Assert.Contains("Ne plus afficher", game.Run("show " + Home + "/Announcement/DontShow"));
                game.Run("click " + Home + "/Announcement/Banner", "frames 30");
                Assert.Equal(50, (int)Project<PlayerStateData>().coin.Value);
                Assert.Equal(EnumState.MainMenu, State());

                OpenAnnouncement(game, false);
                Assert.Contains("Picture [news-fr.png]", game.Run("show " + Home + "/Announcement"));
                Assert.Contains("[OpenURL] https://assets.studio.example/game/news.html", game.Run("click " + Home + "/Announcement/Banner"));
                game.Run("click " + Home + "/Announcement/Close", "frames 30");
                Assert.Equal(EnumState.MainMenu, State());

                Project<BookKeepingLoadData>().DequeueAnnouncement();
                OpenAnnouncement(game, false);
                Assert.Contains("Picture [offer-fr.png]", game.Run("show " + Home + "/Announcement"));
                game.Run("click " + Home + "/Announcement/Banner", "frames 30");
                Assert.Contains("L'achat a échoué.", game.Run("show SceneContext/UI(Clone)/Modal(Clone)"));
                Assert.Equal(50, (int)Project<PlayerStateData>().coin.Value);
            }
        }

        [Fact]
        public void DontShowHidesALocalAnnouncementForGoodAndARemoteOneForTheDay()
        {
            var game = new PlayerHarness();
            using (game.Boot())
            {
                ServicesTests.GoHome(game);
                OpenAnnouncement(game, true);
                game.Run("click " + Home + "/Announcement/DontShow", "frames 30");
                OpenAnnouncement(game, false);
                game.Run("click " + Home + "/Announcement/DontShow", "frames 30");
                Assert.Equal(EnumState.MainMenu, State());

                game.Boot();
                var load = Project<BookKeepingLoadData>();
                Assert.False(load.IsLocalAnnouncementDataExists);
                Assert.Equal(new[] { "coin-offer" }, System.Linq.Enumerable.Select(load.announcements, a => a.GetId()));

                var save = Project<PlayerDataManager>();
                save.Announcement_SaveDontShowDay("news", Project<BookKeepingAnalyticsData>().GetDayCount(DateTimeUtility.GetUtcNow()) - 1);
                game.Boot();
                Assert.Equal(2, Project<BookKeepingLoadData>().announcements.Count);
            }
        }

        [Fact]
        public void LanguageOkSetsAndSavesItAndTheHomeTextsChangeCreditsListAndComingSoonShowsAtTheCap()
        {
            using (var game = new PlayerHarness().Boot())
            {
                ServicesTests.GoHome(game);
                game.Run("click " + Home + "/Announcement/Close", "frames 60");
                game.Run("click " + Home + "/MainMenu/Language", "frames 60", "click " + Home + "/ChangeLanguage/Languages/LanguageRow(Clone)[2]",
                    "click " + Home + "/ChangeLanguage/OK", "frames 60");
                Assert.Equal(EnumState.MainMenu, State());
                string menu = game.Run("show " + Home + "/MainMenu");
                Assert.Contains("Text \"Jugar\"", menu);
                Assert.Contains("Text \"Idioma\"", menu);
                Assert.Contains("\"currentLanguage\": \"es-ES\"", File.ReadAllText(Path.Combine(game.DataDir, "PlayerData.json")));

                game.Run("click " + Home + "/MainMenu/Credits", "frames 60");
                string credits = game.Run("show " + Home + "/Credits");
                Assert.Contains("Title \"Créditos\"", credits);
                Assert.Contains("CreditRow(Clone)[3]", credits);
                Assert.Contains("Content \"Tom Berg\"", credits);
                game.Run("click " + Home + "/Credits/Close", "frames 60");
                Assert.Equal(EnumState.MainMenu, State());

                Project<PlayerStateData>().level.Value = 51;
                game.Run("click " + Home + "/MainMenu/Play", "frames 60");
                Assert.Equal(EnumState.MainMenu_ComingSoon, State());
                Assert.Contains("InfoLevel \"¡Pronto llegarán nuevos niveles!\"", game.Run("show " + Home + "/ComingSoon"));
                Assert.Contains("[OpenURL]", game.Run("click " + Home + "/ComingSoon/Follow"));
            }
        }

        [Fact]
        public void ClosingTheLanguagePickerRevertsToTheLanguageBefore()
        {
            using (var game = new PlayerHarness("fr_FR.UTF-8").Boot())
            {
                ServicesTests.GoHome(game);
                game.Run("click " + Home + "/MainMenu/Language", "frames 60", "click " + Home + "/ChangeLanguage/Languages/LanguageRow(Clone)[0]");
                Assert.Equal("en-US", Project<BookKeepingUiData>().currentChosenLanguageCode);
                game.Run("click " + Home + "/ChangeLanguage/Close", "frames 60");
                Assert.Equal("fr-FR", Project<BookKeepingUiData>().currentChosenLanguageCode);
                Assert.Contains("LanguageRow(Clone)[1] (on)", game.Run("show " + Home + "/ChangeLanguage"));
                Assert.Contains("Text \"Jouer\"", game.Run("show " + Home + "/MainMenu"));

                game.Run("click " + Home + "/MainMenu/Language", "frames 60", "click " + Home + "/ChangeLanguage/OK", "frames 60");
                Assert.Equal("fr-FR", Fentaza.Dreamscapes.LocalizationWrapper.GetLanguage());
            }
        }

        [Fact]
        public void NotificationsShowTheirDataByKeyRunTheirButtonsAndHideAfterTheirLifetime()
        {
            using (var game = new PlayerHarness().Boot())
            {
                ServicesTests.GoHome(game);
                string welcome = game.Run("show Notification");
                Assert.Contains("Title \"Welcome back!\"", welcome);
                Assert.Contains("Hint \"Play a level to earn dust.\"", welcome);
                Assert.Contains("Icon [UI/Notification/Garden]", welcome);
                Assert.Contains("Badge [UI/Notification/Badge]", welcome);
                Assert.Contains("Text \"Yes\"", game.Run("show LeaveNotification/Yes"));

                Assert.Contains("YES", game.Run("click LeaveNotification/Yes", "frames 30"));
                Assert.Contains("LeaveNotification (hidden)", game.Run("show LeaveNotification"));
                game.Run("frames 300");
                Assert.Contains("Notification (hidden)", game.Run("show Notification"));
            }
        }
    }
}
