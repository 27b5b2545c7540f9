/*
 * Each test boots a fresh game through PlayerHarness inside a using block, reaches the game's
 * bound objects with Project<T>(), and drives the game either by firing signals directly or by
 * running path-based commands with game.Run. It then checks player state, bookkeeping data,
 * game.Output and Engine.Errors. Some tests point Engine.WebRoot at a temporary directory before
 * booting. They restore the old root and delete the directory in a finally block, so a failed
 * assertion does not leave later tests reading the wrong server.
 */
using System;
using System.IO;
using System.Linq;
using Fentaza.Dreamscapes;
using Fentaza.Dreamscapes.UI;
using GamePlayer;
using UniRx;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Game.Tests.PlayerHarness;

namespace Game.Tests
{
    /// <summary>J28–J31: daily reward and deal, win streak, win level and periodic challenges; announcements; cheats and
    /// crash reports; image downloads; the rules under them.</summary>
    public class RewardsAndAnnouncementsTests
    {
        /// <summary>
        /// Path prefix of the debug panel that every cheat and service button path below is built
        /// on.
        /// </summary>
        const string Panel = "SRDebugger/Panel";
        /// <summary>
        /// Folder under Engine.WebRoot that holds the announcement manifest, data and images. The
        /// image test also uses it as the host of an https URL.
        /// </summary>
        const string AnnouncementHost = "assets.studio.example/game/production/announcements";

        /// <summary>
        /// Fetched through Project on every call instead of being kept in a field, so each
        /// assertion reads whatever object is bound at that moment.
        /// </summary>
        static PlayerStateData Player() { return Project<PlayerStateData>(); }

        /// <summary>
        /// Lets a test end matches without loading the match scene: the systems under test hear the
        /// same EndPlaySignal either way.
        /// </summary>
        static void End(MatchThreeSignal.EndPlaySignal.EndPlaySource source, int times = 1)
        {
            for (int i = 0; i < times; i++) Project<MatchThreeSignal.EndPlaySignal>().Fire(source);
        }

        [Fact]
        public void DailyRewardIsGrantedOnceADayInTurnAndAClaimBeforeTheLastFails()
        {
            using (new PlayerHarness().Boot())
            {
                var service = Project<DailyRewardService>();
                var day = new DateTime(2030, 5, 1);
                DailyRewardResultData result = null;
                Exception error = null;
                // The lambda reads day when it runs, so reassigning day before a call changes the
                // claimed date. The callbacks overwrite result and error each time, so a claim
                // that answers null clears the previous result.
                Action claim = () => service.CustomClaimDailyReward(day, r => result = r, e => error = e);

                claim();
                Assert.Equal(1, result.claimNumber);
                Assert.Same(result, Project<BookKeepingDailyRewardData>().unseenDailyRewardResultData);
                Assert.Equal(50, (int)Player().coin.Value);
                // A second claim on the same date passes null to the success callback and grants
                // nothing, so coins stay at 50.
                claim();
                Assert.Null(result);
                Assert.Equal(50, (int)Player().coin.Value);

                // A date one day before the last claim goes to the error callback instead of the
                // success one.
                day = day.AddDays(-1);
                claim();
                Assert.Contains("before the last claim", error.Message);
                // From April 30, adding 2 then 1 day claims on May 2 and May 3. These consecutive
                // days bring the count to 3 and the coin total to 150.
                day = day.AddDays(2);
                claim();
                day = day.AddDays(1);
                claim();
                Assert.Equal(3, result.claimNumber);
                Assert.Equal(150, (int)Player().coin.Value);
                // The third claim also adds 3600 of unlimited life time. The last argument
                // compares with zero decimal places.
                Assert.Equal(3600d, (double)Player().unlimitedLifeRemainingTime.Value, 0);
            }
        }

        [Fact]
        public void DailyDealIsOnePackADayThatCanBeBoughtOnce()
        {
            using (new PlayerHarness().Boot())
            {
                var service = Project<DailyDealService>();
                var deals = Project<BookKeepingDailyDealData>();
                // At the boot level the deal is not valid for the level, yet GetDailyDeal still
                // hands out a pack below.
                Assert.False(deals.IsLevelValidForDailyDeal);
                DailyDealData deal = null;
                service.GetDailyDeal(d => deal = d, e => throw e);
                Assert.Equal("com.studio.game.lives_pack", deal.item.IapID);
                Assert.True(deals.IsDailyDealValid);

                // Buying through the signal marks every deal as bought and invalidates the current
                // one. Asking again then returns the same bought instance rather than a fresh
                // deal.
                Project<GlobalSignal.PurchaseDailyDealSignal>().Fire(deal);
                Assert.True(deals.IsAllDealPurchased);
                Assert.False(deals.IsDailyDealValid);
                service.GetDailyDeal(d => Assert.Same(deal, d), e => throw e);
                Assert.False(deals.IsDailyDealValid);

                // GetCustomDailyDeal yields an unpurchased deal and makes IsDailyDealValid true
                // again.
                service.GetCustomDailyDeal(d => Assert.False(d.isPurchased), e => throw e);
                Assert.True(deals.IsDailyDealValid);
            }
        }

        [Fact]
        public void WinStreakAndWinLevelTiersAreRewardedOncePerEvent()
        {
            using (new PlayerHarness().Boot())
            {
                var streak = Project<GlobalWinStreakRewardSystem>();
                var gown = Project<GlobalWinLevelRewardSystem>();
                // Two wins reach no streak tier. The third reaches the tier whose winStreakCount
                // is 3, and coins total 300.
                End(MatchThreeSignal.EndPlaySignal.EndPlaySource.WIN, 2);
                Assert.False(streak.IsWinStreakRewardForCurrentWinStreak());
                End(MatchThreeSignal.EndPlaySignal.EndPlaySource.WIN);
                Assert.True(streak.IsWinStreakRewardForCurrentWinStreak());
                Assert.Equal(3, streak.GetCurrentWinStreakRewardActionData().winStreakData[0].winStreakCount);
                Assert.Equal(100 + 200, (int)Player().coin.Value);

                // A loss resets the streak count to zero.
                End(MatchThreeSignal.EndPlaySignal.EndPlaySource.LOSE);
                Assert.Equal(0, (int)Player().playerWinStreakCount.Value);
                // Three more wins rebuild the streak to 3, but coins stay at 300, so that tier
                // pays once per event. The same six wins complete the win-level count and add 3600
                // of unlimited life time.
                End(MatchThreeSignal.EndPlaySignal.EndPlaySource.WIN, 3);
                Assert.Equal(300, (int)Player().coin.Value);
                Assert.True(gown.IsWinLevelCountCompleted());
                Assert.Equal(3600d, (double)Player().unlimitedLifeRemainingTime.Value, 0);
                Assert.Equal("", (string)Player().playerGownWinLevelLastClearedEventId.Value);

                // The loss did not reset the win-level count, so this is the seventh win. The
                // count still reads 6, meaning it does not grow past the completed tier.
                End(MatchThreeSignal.EndPlaySignal.EndPlaySource.WIN);
                Assert.Equal(6, (int)Player().playerGownWinLevelCount.Value);
            }
        }

        [Fact]
        public void TheGownEventsEndWindowShowsOnceAtHomeAfterItsLastTierIsWon()
        {
            // Saved state puts the player at level 32 with five wins already counted in
            // "gown-event", so the single win below completes the sixth and top tier.
            using (var game = new PlayerHarness().Saved("{\"PlayerStateData\": {\"level\": 32, \"playerGownWinLevelLastEventId\": \"gown-event\", \"playerGownWinLevelCount\": 5}}").Boot())
            {
                End(MatchThreeSignal.EndPlaySignal.EndPlaySource.WIN);
                // The end window is queued the first time ON_WIN is checked and not the second,
                // while currentGownResult is left at END.
                Assert.Contains(EnumState.WinLevel_Info, HomeWindowsTests.Queue(game, GameState.ON_WIN));
                Assert.Equal(EnumGownResult.END, Project<BookKeepingUIWinLevelData>().currentGownResult.Value);
                Assert.DoesNotContain(EnumState.WinLevel_Info, HomeWindowsTests.Queue(game, GameState.ON_WIN));
            }
        }

        [Fact]
        public void PeriodicChallengeKeepsItsWidgetUntilTheCheatExpiresIt()
        {
            using (var game = new PlayerHarness().Boot())
            {
                var challenges = Project<PeriodicChallengeSystem>();
                var load = Project<BookKeepingLoadData>();
                Assert.Single(challenges.periodicChallengeData);
                // The default challenge widget ends in 2099, so only the cheat below can expire
                // it.
                Assert.Equal(2099, load.widgetPeriodicChallengeList.Single().endDate.Year);

                // Opens the debug panel, presses the expire cheat and runs one frame. The widget
                // is only dropped once CheckPeriodicChallengeWidget runs.
                game.Run("click SRDebugger/Trigger", "click " + Panel + "/Service/Set Periodic Challenge Expired", "frames 1");
                challenges.CheckPeriodicChallengeWidget();
                Assert.Empty(challenges.periodicChallengeData);
                Assert.Empty(load.widgetPeriodicChallengeList);
                // The expired challenge is kept aside with MaxLevel 2 after both live lists are
                // emptied.
                Assert.Equal(2, challenges.expiryPeriodicChallengeData.Value.periodicChallengeData.MaxLevel);
            }
        }

        [Fact]
        public void AnnouncementsFromTheWebServerWaitForTheHomeScreenAndEventsGoToTheirSystems()
        {
            using (var game = new PlayerHarness().Boot())
            {
                Assert.Contains("Announcement: spring-challenge loaded (100", game.Output);
                var load = Project<BookKeepingLoadData>();
                // Web announcements keep the order news, coin-offer, while the local "welcome" one
                // sits in its own list. The event entries feed the gown and win-streak data.
                Assert.Equal(new[] { "news", "coin-offer" }, load.announcements.Select(a => a.GetId()));
                Assert.Equal("welcome", load.localAnnouncements.Single().GetId());
                Assert.Equal(6, load.gownEventData.TopWinLevel);
                Assert.NotNull(load.winStreakEventData);

                // ApplyAnnouncement makes the head of the queue current. After two dequeues the
                // queue is empty, so the next apply sets the current announcement to null.
                load.ApplyAnnouncement();
                Assert.Equal("New areas", load.currentAnnouncement.Value.GetLocalizedTitle());
                load.DequeueAnnouncement();
                load.DequeueAnnouncement();
                load.ApplyAnnouncement();
                Assert.Null(load.currentAnnouncement.Value);
            }
        }

        [Fact]
        public void AnAnnouncementThatCannotBeLoadedIsReportedAndTheOthersStillCome()
        {
            string webRoot = Engine.WebRoot;
            // A unique folder per run keeps parallel or repeated runs from sharing files.
            string server = Path.Combine(Path.GetTempPath(), "game-web-" + Guid.NewGuid().ToString("N"));
            try
            {
                Directory.CreateDirectory(Path.Combine(server, AnnouncementHost, "data"));
                // The manifest names three ids: "gone" has no data file, "news" is copied from the
                // real web root, and "broken" holds only an id.
                File.WriteAllText(Path.Combine(server, AnnouncementHost, "manifest.json"), "[\"gone\", \"news\", \"broken\"]");
                File.Copy(Path.Combine(webRoot, AnnouncementHost, "data", "news.json"), Path.Combine(server, AnnouncementHost, "data", "news.json"));
                File.WriteAllText(Path.Combine(server, AnnouncementHost, "data", "broken.json"), "{ \"id\": \"broken\" }");
                // Set before Boot so that the booting game loads from this folder.
                Engine.WebRoot = server;
                using (var game = new PlayerHarness().Boot())
                {
                    // Each failure is logged once, in manifest order: a 404 for the missing file
                    // and a null reference for the incomplete one. Neither stops the others.
                    Assert.Equal(new[] { "Announcement: gone: 404 Not Found", "Announcement: broken: Object reference not set to an instance of an object." }, Engine.Errors);
                    Assert.Equal("news", Project<BookKeepingLoadData>().announcements.Single().GetId());
                    Assert.Contains("Announcement: done", game.Output);
                }
            }
            finally
            {
                // Runs even when an assertion throws, so the shared web root is always put back
                // and the folder removed.
                Engine.WebRoot = webRoot;
                Directory.Delete(server, true);
            }
        }

        [Fact]
        public void CheatPanelButtonsChangeCoinsLivesBoostersAndLevelAndCrashReportsStart()
        {
            using (var game = new PlayerHarness().Boot())
            {
                game.Run("click SRDebugger/Trigger");
                // The variable steppers choose the amounts that the Add and Set buttons then
                // apply. The results checked are 100000 coins, 9 lives and, after two level steps,
                // level 3.
                game.Run("click " + Panel + "/Cheat Variables/Coin/Up", "click " + Panel + "/Cheat/Add Coin");
                game.Run("click " + Panel + "/Cheat Variables/Life/Down", "click " + Panel + "/Cheat/Add Life");
                game.Run("click " + Panel + "/Cheat Variables/Level/Up", "click " + Panel + "/Cheat Variables/Level/Up", "click " + Panel + "/Cheat/Set Level");
                // The Magic Wand buttons are checked through BoosterType.SHOVEL, which they both
                // add to and unlock.
                game.Run("click " + Panel + "/Booster Variables/Magic Wand/Up", "click " + Panel + "/Booster/Add Magic Wand");
                Assert.Contains("Coin \"100000\"", game.Run("show " + Panel + "/Cheat Variables"));
                Assert.Equal(100000, (int)Player().coin.Value);
                Assert.Equal(9, (int)Player().life.Value);
                Assert.Equal(3, (int)Player().level.Value);
                Assert.Equal(1, Project<PlayerBoosterDataMutator>().GetBoosterAmount(BoosterType.SHOVEL));
                Assert.True(Project<PlayerBoosterDataMutator>().IsBoosterUnlock(BoosterType.SHOVEL));
                Assert.Contains("Ads Result FINISHED", game.Run("click " + Panel + "/Service/Show Forced Ads"));

                // Reshuffle is pressed outside a match, and the check is only that it logs no
                // error.
                game.Run("click " + Panel + "/Match 3/Reshuffle");
                Assert.Empty(Engine.Errors);

                Assert.NotNull(GamePlayer.Player.Find("ProjectContext/Bugsnag GO").GetComponent<Bugsnag>());
                // Set up in an ordinary scene, the tracking outlasts the loads that follow.
                new GameObject("Tracking").AddComponent<Fentaza.BugTracking.TTBugTracking>();
                // Loading another scene after creating the Tracking object shows that its Bugsnag
                // child survives the load.
                SceneManager.LoadScene("02-Splash");
                game.Run("frames 5");
                Assert.NotNull(GameObject.Find("Tracking/Bugsnag GO"));
            }
        }

        [Fact]
        public void CheatWinMatchWinsTheLevelAsItsGoalsWould()
        {
            using (var game = new PlayerHarness().Boot())
            {
                // The loadout must be set before the scene loads, because the match scene reads it
                // on start.
                Project<BookKeepingMatchThreeLoadData>().currentLoadoutData = new LoadoutData(Project<LevelGoalModelLoader>().GetLevelFromLevelNumber(1));
                SceneManager.LoadScene("05-Match-Three");
                // 120 frames let the scene settle before the panel opens. 600 frames give the
                // cheat's win time to reach the result screen and raise the level from 1 to 2.
                game.Run("frames 120", "click SRDebugger/Trigger", "click " + Panel + "/Match 3/Win Match", "frames 600");
                Assert.Equal(EnumState.MatchThree_Result, UiState);
                Assert.Equal(2, (int)Player().level.Value);
            }
        }

        [Fact]
        public void ImageDownloaderFetchesOnceThenReadsItsCacheAndAMissingImageFails()
        {
            using (var game = new PlayerHarness().Boot())
            {
                var downloader = Project<ImageDownloader>();
                string source = Path.Combine(game.DataDir, "source.png");
                File.Copy(Path.Combine(Engine.WebRoot, AnnouncementHost, "images", "news.png"), source);
                // A file URI lets the downloader fetch a local copy in the same way it fetches a
                // web URL.
                string url = new Uri(source).AbsoluteUri;

                Texture2D texture = null;
                // Subscribe's callback has already run by the next line, as the assertion right
                // after it relies on.
                downloader.LoadTextureFromCacheOrDownload(url).Subscribe(t => texture = t);
                Assert.Equal(4, texture.width);
                Assert.Contains("Success saving texture to disk", game.Output);
                // Deleting the source proves that the second load, a 2-pixel-high sprite, comes
                // from the disk cache.
                File.Delete(source);
                Sprite sprite = null;
                downloader.LoadSpriteFromCacheOrDownload(url).Subscribe(s => sprite = s);
                Assert.Equal(2, sprite.texture.height);
                Assert.Contains("Texture found in disk", game.Output);

                Exception error = null;
                // A missing image reaches the error callback carrying the server's 404 status as
                // its message.
                downloader.LoadTextureFromCacheOrDownload("https://" + AnnouncementHost + "/images/gone.png").Subscribe(t => { }, e => error = e);
                Assert.Equal("404 Not Found", error.Message);
            }
        }

        [Fact]
        public void NewLevelsDownloadShowingTheirProgressAndAFailedDownloadShowsTheFailedWindowWhoseOkGoesOn()
        {
            using (var game = new PlayerHarness().Boot())
            {
                // Set before GoHome, which only raises levels below 2, so level 4 is kept.
                Project<PlayerStateDataMutator>().SetLevel(4);
                ServicesTests.GoHome(game);
                // Closing the welcome announcement lets the level download start. Its panel shows
                // "Level 4 (1/1)" with the bar full, and the manifest grows to 7 entries.
                game.Run("click " + Home + "/Announcement/Close", "frames 60");
                Assert.Contains("Info \"Level 4 (1/1)\"", game.Run("show " + Home + "/LevelDownloading"));
                Assert.Equal(1f, GamePlayer.Player.Find(Home + "/LevelDownloading/ProgressBar").GetComponent<UnityEngine.UI.Slider>().value);
                Assert.Equal(7, Project<BookKeepingLoadData>().levelDataManifestContainer.Count);
                Assert.Equal(EnumState.MainMenu, UiState);
                // Booting again shows that the downloaded level 4 is read back with a move limit
                // of 15.
                game.Boot();
                Assert.Equal(15, Project<LevelGoalModelLoader>().GetLevelFromLevelNumber(4).levelContentData.moveLimit);
            }

            string webRoot = Engine.WebRoot;
            string server = Path.Combine(Path.GetTempPath(), "game-web-" + Guid.NewGuid().ToString("N"));
            // The server holds only an empty host folder, so every level request gets a 404.
            Directory.CreateDirectory(Path.Combine(server, "assets.studio.example"));
            try
            {
                Engine.WebRoot = server;
                using (var game = new PlayerHarness().Boot())
                {
                    Project<PlayerStateDataMutator>().SetLevel(4);
                    ServicesTests.GoHome(game);
                    game.Run("frames 60");
                    Assert.Equal(EnumState.LevelDownloading_Failed, UiState);
                    Assert.Contains("Level download failed: 404 Not Found", game.Output);
                    // OK goes back to the welcome announcement the popup queue showed below the failed window.
                    game.Run("click " + Home + "/LevelDownloadingFailed/OK", "frames 60", "click " + Home + "/Announcement/Close", "frames 60");
                    Assert.Equal(EnumState.MainMenu, UiState);
                    // The failed download leaves the manifest at its 3 boot entries.
                    Assert.Equal(3, Project<BookKeepingLoadData>().levelDataManifestContainer.Count);
                }
            }
            finally
            {
                Engine.WebRoot = webRoot;
                Directory.Delete(server, true);
            }
        }
    }
}
