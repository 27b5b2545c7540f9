/*
 * Checks the home's popup queue and its windows. Queue sets how the last game ended, loads the
 * home and closes whatever window shows until the main menu is back, recording each state in
 * order. The tests first make popups due through the services (level, stars, win streak, quest,
 * daily reward, deal, lives, offer) and compare the recorded order, then cover announcements and
 * their don't-show choice, the play flow when dust is short, the language and credits windows, and
 * notifications. ServicesTests.GoHome brings the game to the home screen.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Fentaza.Dreamscapes;
using Fentaza.Dreamscapes.UI;
using UnityEngine.SceneManagement;
using Xunit;
using static Game.Tests.PlayerHarness;

namespace Game.Tests
{
    /// <summary>J32–J36: the home's popup queue, announcements, settings windows and notifications (the day complete window: QuestTests).</summary>
    public class HomeWindowsTests
    {
        /// <summary>
        /// Within this class this hides the Player imported statically from PlayerHarness and
        /// stands for the state mutator instead.
        /// </summary>
        static PlayerStateDataMutator Player { get { return Project<PlayerStateDataMutator>(); } }

        /// <summary>Enters the home after a level ended so, then closes each popup the queue shows; returns their states.</summary>
        internal static List<EnumState> Queue(PlayerHarness game, GameState lastGame)
        {
            // Set before the scene loads so the home reads it when choosing what to queue.
            Project<BookKeepingLoadData>().lastGameState = lastGame;
            SceneManager.LoadScene("04-Environment");
            game.Run("frames 150");
            var shown = new List<EnumState>();
            // The limit of 12 ends the loop if a window never closes, so a stuck state shows up as
            // a wrong list instead of an endless loop.
            while (UiState != EnumState.MainMenu && shown.Count < 12)
            {
                shown.Add(UiState);
                // The window's object name is the state's name except for the quest list and the
                // announcement, which are mapped by hand.
                string window = UiState == EnumState.Encyclopedia_Quest ? "Quests" : UiState == EnumState.MainMenu_Announcement ? "Announcement" : UiState.ToString();
                game.Run("click " + Home + "/" + window + "/Close", "frames 60");
            }
            return shown;
        }

        [Fact]
        public void HomeQueueShowsWhatIsDueOneAfterAnotherAsEachCloses()
        {
            using (var game = new PlayerHarness().Boot())
            {
                // Level 16, 5 stars, a win streak of 3, an added quest, a claimed daily reward and
                // a fetched deal make each of these popups due after a win; three announcements
                // queue as well.
                Player.SetLevel(16);
                Player.AddStar(5);
                Player.SetWinStreakCount(3);
                Project<Dreamscapes.Quest.QuestSystem>().AddQuest("A01-D01-01");
                Project<DailyRewardService>().ClaimDailyReward(r => { }, e => throw e);
                Project<DailyDealService>().GetDailyDeal(d => { }, e => throw e);
                var announcement = EnumState.MainMenu_Announcement;
                // The queue shows them in a fixed order, the quest list first and the daily deal
                // last.
                Assert.Equal(new[] { EnumState.Encyclopedia_Quest, announcement, announcement, announcement, EnumState.DailyReward,
                    EnumState.MainMenu_RateUs, EnumState.WinStreak_Info, EnumState.DailyDeal }, Queue(game, GameState.ON_WIN));
                Assert.Contains("UI DEQUEUED : GoToState-DailyDeal", game.Output);
            }
        }

        [Fact]
        public void WhatIsNotDueIsSkippedAndADealAnOfferOrAnAnnouncementShowsOncePerRun()
        {
            using (var game = new PlayerHarness().Boot())
            {
                Player.SetLevel(16);
                Player.AddStar(5);
                Player.SetWinStreakCount(3);
                // Five lives removed makes the lives window due, and the dummy bundle makes the
                // special offer due; after a loss no quest, rate-us or win-streak window shows.
                Project<LifeSystem>().DecreaseLife(LifeSystem.PlayerLifeId, 5, false);
                Project<DailyDealService>().GetDailyDeal(d => { }, e => throw e);
                SRDebuggerCheatMediator.Instance.CreateDummyOnlineOfferBundle();
                var announcement = EnumState.MainMenu_Announcement;
                Assert.Equal(new[] { announcement, announcement, announcement, EnumState.IAP_SpecialOffer, EnumState.Lives, EnumState.DailyDeal },
                    Queue(game, GameState.ON_LOSE));
                // On the next loss the announcements, offer and deal are not shown again; a fresh
                // claim brings the reward back, and lives still show as they are still spent.
                Project<DailyRewardService>().ClaimDailyReward(r => { }, e => throw e);
                Assert.Equal(new[] { EnumState.DailyReward, EnumState.Lives }, Queue(game, GameState.ON_LOSE));
                // Entering after a start with nothing due shows no popup at all.
                Assert.Empty(Queue(game, GameState.ON_START));
            }
        }

        [Fact]
        public void AnnouncementShowsItsBannerInTheCurrentLanguageAndRunsItsAction()
        {
            using (var game = new PlayerHarness("fr_FR.UTF-8").Boot())
            {
                Player.SetLevel(12);
                ServicesTests.GoHome(game);
                // Under French the local banner uses the French texture and label; its click gives
                // 50 coins and moves on to the next announcement.
                Assert.Contains("Picture [Announcement Local Data/Textures/welcome-fr]", game.Run("show " + Home + "/Announcement"));
                Assert.Contains("Ne plus afficher", game.Run("show " + Home + "/Announcement/DontShow"));
                game.Run("click " + Home + "/Announcement/Banner", "frames 60");
                Assert.Equal(50, (int)Project<PlayerStateData>().coin.Value);

                Assert.Contains("Picture [news-fr.png]", game.Run("show " + Home + "/Announcement"));
                // The news banner opens a link, printed as [OpenURL], and gives no coins.
                Assert.Contains("[OpenURL] https://assets.studio.example/game/news.html", game.Run("click " + Home + "/Announcement/Banner"));
                game.Run("click " + Home + "/Announcement/Close", "frames 60");

                Assert.Contains("Picture [offer-fr.png]", game.Run("show " + Home + "/Announcement"));
                // The offer banner's purchase fails here, so the modal shows the French failure
                // text and coins stay at 50.
                game.Run("click " + Home + "/Announcement/Banner", "frames 30");
                Assert.Contains("L'achat a échoué.", game.Run("show SceneContext/UI(Clone)/Modal(Clone)"));
                Assert.Equal(50, (int)Project<PlayerStateData>().coin.Value);
                game.Run("frames 200", "click " + Home + "/Announcement/Close", "frames 60");
                Assert.Equal(EnumState.MainMenu, UiState);
            }
        }

        [Fact]
        public void TheDailyRewardWindowShowsOnceAClaim()
        {
            using (var game = new PlayerHarness().Boot())
            {
                Player.SetLevel(10);
                Project<DailyRewardService>().ClaimDailyReward(r => { }, e => throw e);
                // The window shows for a claim once; the next entry into the home no longer shows
                // it.
                Assert.Contains(EnumState.DailyReward, Queue(game, GameState.ON_START));
                Assert.DoesNotContain(EnumState.DailyReward, Queue(game, GameState.ON_START));

                // The cheat's claim on a date that does not parse claims nothing and leaves the home usable.
                game.Run("click SRDebugger/Trigger", "click SRDebugger/Panel/Daily Reward/Custom Claim Daily Reward", "frames 60");
                // That claim on an unparsable date leaves the UI on the main menu.
                Assert.Equal(EnumState.MainMenu, UiState);
            }
        }

        [Fact]
        public void TheWelcomeAnnouncementsRewardIsTakenOnceAndItShowsNoMore()
        {
            var game = new PlayerHarness();
            using (game.Boot())
            {
                ServicesTests.GoHome(game);
                // The banner's reward is taken; after a reboot the local announcement data is gone
                // and coins are still 50, so the reward is not paid a second time.
                game.Run("click " + Home + "/Announcement/Banner", "frames 60");
                game.Boot();
                Assert.False(Project<BookKeepingLoadData>().IsLocalAnnouncementDataExists);
                Assert.Equal(50, (int)Project<PlayerStateData>().coin.Value);
            }
        }

        [Fact]
        public void DontShowHidesALocalAnnouncementForGoodAndARemoteOneForTheDay()
        {
            var game = new PlayerHarness();
            using (game.Boot())
            {
                Player.SetLevel(12);
                ServicesTests.GoHome(game);
                // DontShow is clicked on two announcements in turn, then the third is closed.
                game.Run("click " + Home + "/Announcement/DontShow", "frames 60", "click " + Home + "/Announcement/DontShow", "frames 60",
                    "click " + Home + "/Announcement/Close", "frames 60");
                Assert.Equal(EnumState.MainMenu, UiState);

                // After a reboot the local announcement is gone for good and only coin-offer
                // remains listed.
                game.Boot();
                var load = Project<BookKeepingLoadData>();
                Assert.False(load.IsLocalAnnouncementDataExists);
                Assert.Equal(new[] { "coin-offer" }, load.announcements.Select(a => a.GetId()));

                var save = Project<PlayerDataManager>();
                // Saving yesterday as the news announcement's don't-show day brings it back after
                // the next boot, giving two announcements.
                save.Announcement_SaveDontShowDay("news", Project<BookKeepingAnalyticsData>().GetDayCount(DateTimeUtility.GetUtcNow()) - 1);
                game.Boot();
                Assert.Equal(2, Project<BookKeepingLoadData>().announcements.Count);
            }
        }

        [Fact]
        public void NotEnoughDustPlayGoesToTheLoadoutTheLivesOrComingSoonAsThePlayersDataSays()
        {
            using (var game = new PlayerHarness().Boot())
            {
                ServicesTests.GoHome(game);
                string play = "click " + Home + "/Quests/NotEnoughDust/Play";
                game.Run("click " + Home + "/Announcement/Close", "frames 60", "click " + Home + "/MainMenu/Quests", "frames 60");
                Assert.Contains("Message \"Not enough dust! Play a level to earn more.\"", game.Run("show " + Home + "/Quests/NotEnoughDust"));
                // With lives left, Play in the not-enough-dust window opens the loadout.
                game.Run(play, "frames 60");
                Assert.Equal(EnumState.Generic_Loadout, UiState);
                game.Run("click " + Home + "/Loadout/Close", "frames 60");

                // With all five lives spent it opens the lives window, and at level 51 the
                // coming-soon window.
                Project<LifeSystem>().DecreaseLife(LifeSystem.PlayerLifeId, 5, false);
                game.Run(play, "frames 60");
                Assert.Equal(EnumState.Lives, UiState);
                game.Run("click " + Home + "/Lives/Close", "frames 60");

                Player.SetLevel(51);
                game.Run(play, "frames 60");
                Assert.Equal(EnumState.MainMenu_ComingSoon, UiState);
            }
        }

        [Fact]
        public void LanguageOkSetsAndSavesItAndTheHomeTextsChangeCreditsListAndComingSoonShowsAtTheCap()
        {
            using (var game = new PlayerHarness().Boot())
            {
                ServicesTests.GoHome(game);
                game.Run("click " + Home + "/Announcement/Close", "frames 60");
                // Row [2] is Spanish; OK applies it, the main menu texts change and the choice is
                // written to PlayerData.json.
                game.Run("click " + Home + "/MainMenu/Language", "frames 60", "click " + Home + "/ChangeLanguage/Languages/LanguageRow(Clone)[2]",
                    "click " + Home + "/ChangeLanguage/OK", "frames 60");
                Assert.Equal(EnumState.MainMenu, UiState);
                string menu = game.Run("show " + Home + "/MainMenu");
                Assert.Contains("Text \"Jugar\"", menu);
                Assert.Contains("Text \"Idioma\"", menu);
                Assert.Contains("\"currentLanguage\": \"es-ES\"", File.ReadAllText(Path.Combine(game.DataDir, "PlayerData.json")));

                // The credits window title is translated and it lists at least four rows.
                game.Run("click " + Home + "/MainMenu/Credits", "frames 60");
                string credits = game.Run("show " + Home + "/Credits");
                Assert.Contains("Title \"Créditos\"", credits);
                Assert.Contains("CreditRow(Clone)[3]", credits);
                Assert.Contains("Content \"Tom Berg\"", credits);
                game.Run("click " + Home + "/Credits/Close", "frames 60");
                Assert.Equal(EnumState.MainMenu, UiState);

                // Level 51 makes Play show the coming-soon window in Spanish, and its Follow
                // button opens a link.
                Project<PlayerStateData>().level.Value = 51;
                game.Run("click " + Home + "/MainMenu/Play", "frames 60");
                Assert.Equal(EnumState.MainMenu_ComingSoon, UiState);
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
                // Picking row [0] only previews English; Close goes back to French, marks row [1]
                // as on and the menu stays French.
                game.Run("click " + Home + "/MainMenu/Language", "frames 60", "click " + Home + "/ChangeLanguage/Languages/LanguageRow(Clone)[0]");
                Assert.Equal("en-US", Project<BookKeepingUiData>().currentChosenLanguageCode);
                game.Run("click " + Home + "/ChangeLanguage/Close", "frames 60");
                Assert.Equal("fr-FR", Project<BookKeepingUiData>().currentChosenLanguageCode);
                Assert.Contains("LanguageRow(Clone)[1] (on)", game.Run("show " + Home + "/ChangeLanguage"));
                Assert.Contains("Text \"Jouer\"", game.Run("show " + Home + "/MainMenu"));

                // Opening the picker and pressing OK without a new choice keeps French.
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
                // The home shows the welcome notification with its title, hint, icon and badge,
                // each filled from its data.
                string welcome = game.Run("show Notification");
                Assert.Contains("Title \"Welcome back!\"", welcome);
                Assert.Contains("Hint \"Play a level to earn dust.\"", welcome);
                Assert.Contains("Icon [UI/Notification/Garden]", welcome);
                Assert.Contains("Badge [UI/Notification/Badge]", welcome);
                Assert.Contains("Text \"Yes\"", game.Run("show LeaveNotification/Yes"));

                // Its Yes button prints YES and hides the leave notification; the welcome
                // notification hides after its lifetime, within 300 frames.
                Assert.Contains("YES", game.Run("click LeaveNotification/Yes", "frames 30"));
                Assert.Contains("LeaveNotification (hidden)", game.Run("show LeaveNotification"));
                game.Run("frames 300");
                Assert.Contains("Notification (hidden)", game.Run("show Notification"));
            }
        }
    }
}
