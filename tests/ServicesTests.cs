/*
 * These tests cover lives and their cooldowns, rewarded and interstitial ads, the shop and its
 * purchases, the server economy calls, and saving. Each one boots a fresh game, drives it with
 * game.Run commands or direct service calls, and checks player state, UI state and output. GoHome
 * and SpendAllLives are shared helpers, and GoHome is internal so the rewards tests reuse it.
 * Waits are counted in frames, and FramesPerMinute turns minutes of game time into frame counts
 * for the cooldown checks.
 */
using System;
using System.Collections.Generic;
using Fentaza.Dreamscapes;
using Fentaza.Dreamscapes.UI;
using Fentaza.Economy;
using GamePlayer;
using PlayFab;
using PlayFab.ClientModels;
using UniRx;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using Xunit;
using static Game.Tests.PlayerHarness;

namespace Game.Tests
{
    /// <summary>J23–J27: lives, ads, the shop and purchases, the server economy, saves; the rules under them.</summary>
    public class ServicesTests
    {
        const string Modal = "SceneContext/UI(Clone)/Modal(Clone)";
        /// <summary>
        /// 60 frames a second for 60 seconds. For example, 30 * FramesPerMinute is 108000 frames,
        /// one 30-minute life cooldown.
        /// </summary>
        const int FramesPerMinute = 60 * 60;

        static PlayerStateData Player() { return Project<PlayerStateData>(); }

        /// <summary>Splash Play, skip the intro, through the loading screen home (past the first level, so home stays).</summary>
        internal static void GoHome(PlayerHarness game)
        {
            // Only raises the level when it is below 2, so a test that has set a higher level
            // keeps it.
            if ((int)Player().level.Value < 2) Project<PlayerStateDataMutator>().SetLevel(2);
            // Waits, presses Play on the splash menu, skips the intro with Escape, and waits
            // through loading until the environment scene is active.
            game.Run("frames 5", "click SceneContext/UI(Clone)/Splash(Clone)/MainMenu/Play", "frames 30", "key Escape", "frames 150");
            Assert.Equal("04-Environment", SceneManager.GetActiveScene().name);
        }

        /// <summary>
        /// Takes 5 lives, the full count that the cooldown test below refills to.
        /// </summary>
        static void SpendAllLives() { Project<LifeSystem>().DecreaseLife(LifeSystem.PlayerLifeId, 5, false); }

        [Fact]
        public void WithNoLifeHomePlayOpensTheLivesWindowUntilALifeComesBack()
        {
            using (var game = new PlayerHarness().Boot())
            {
                SpendAllLives();
                GoHome(game);
                game.Run("click " + Home + "/MainMenu/Play", "frames 60");
                Assert.Equal(EnumState.Lives, UiState);
                Assert.Contains("No lives left", game.Run("show " + Home + "/Lives"));

                // After closing the window, 30 minutes of frames bring back one life. Play then
                // opens the loadout instead of the lives window.
                game.Run("click " + Home + "/Lives/Close", "frames 60", "frames " + 30 * FramesPerMinute);
                game.Run("click " + Home + "/MainMenu/Play", "frames 60");
                Assert.Equal(EnumState.Generic_Loadout, UiState);
                Assert.Equal(1, (int)Player().life.Value);
            }
        }

        [Fact]
        public void AfterALossTheLivesWindowShowsOnceTheUnlimitedTimeHasRunOut()
        {
            // Saved state starts at level 2 with 60 of unlimited life time, and the ON_LOSE queue
            // is checked after all lives are spent.
            using (var game = new PlayerHarness().Saved("{\"PlayerStateData\": {\"level\": 2, \"unlimitedLifeRemainingTime\": 60}}").Boot())
            {
                SpendAllLives();
                Assert.Contains(EnumState.Lives, HomeWindowsTests.Queue(game, GameState.ON_LOSE));
            }
        }

        [Fact]
        public void LivesComeBackOneACooldownUpToTheMaximumUnlimitedTimeRunsOutAndAdsRefillTheSameWay()
        {
            using (var game = new PlayerHarness().Boot())
            {
                var lives = Project<LifeSystem>();
                // 5 lives minus 3 leaves 2. One second short of 30 minutes still shows 2, and two
                // seconds later there are 3.
                lives.DecreaseLife(LifeSystem.PlayerLifeId, 3, false);
                game.Run("frames " + (30 * FramesPerMinute - 60));
                Assert.Equal(2, lives.CurrentLife(LifeSystem.PlayerLifeId));
                game.Run("frames 120");
                Assert.Equal(3, (int)Player().life.Value);

                // Spending below the maximum keeps the running cooldown: the next life still comes 30 minutes after the last.
                lives.DecreaseLife(LifeSystem.PlayerLifeId, 1, false);
                game.Run("frames " + 29 * FramesPerMinute);
                Assert.Equal(2, lives.CurrentLife(LifeSystem.PlayerLifeId));
                // 100 more minutes refill to 5 and no further, so lives stop at the maximum.
                game.Run("frames " + 100 * FramesPerMinute);
                Assert.Equal(5, lives.CurrentLife(LifeSystem.PlayerLifeId));

                // The unit is seconds: 60 covers one minute, during which spending a life leaves
                // 5. After a minute and a second it has run out, and a spend drops to 4.
                lives.AddUnlimitedLifeRemainingTime(LifeSystem.PlayerLifeId, 60);
                lives.DecreaseLife(LifeSystem.PlayerLifeId, 1, false);
                Assert.Equal(5, lives.CurrentLife(LifeSystem.PlayerLifeId));
                game.Run("frames " + (FramesPerMinute + 60));
                lives.DecreaseLife(LifeSystem.PlayerLifeId, 1, false);
                Assert.Equal(4, lives.CurrentLife(LifeSystem.PlayerLifeId));

                // Ad tries under the "COINS" id run on the same life rules. A watched ad lowers
                // the try count from 3 to 2, and 15 minutes plus a second restore it.
                Assert.Equal(3, lives.CurrentLife("COINS"));
                lives.DecreaseLife("COINS", 1, true);
                Assert.Equal(2, Project<PlayerStateDataMutator>().GetWatchRewardAdsTryCount("COINS"));
                game.Run("frames " + (15 * FramesPerMinute + 60));
                Assert.Equal(3, Project<PlayerStateDataMutator>().GetWatchRewardAdsTryCount("COINS"));
            }
        }

        [Fact]
        public void RewardedAdIsWatchedToTheEndAndInterstitialsSkipPayersUnlessForced()
        {
            using (var game = new PlayerHarness().Boot())
            {
                AdsResult rewarded = null;
                // The rewarded ad does not answer at once; it reports FINISHED only after frames
                // have run.
                Project<AdsService>().ShowRewardedAds().Subscribe(result => rewarded = result);
                Assert.Null(rewarded);
                game.Run("frames 90");
                Assert.Equal(AdsShowResult.FINISHED, rewarded.AdsShowResult);

                var interstitials = Project<InterstitialAdsService>();
                var results = new List<AdsShowResult>();
                // The first interstitial finishes. Once iapCount marks the player as a payer the
                // next one answers NONE, but passing true forces it to show.
                interstitials.ShowInterstitialAds().Subscribe(result => results.Add(result.AdsShowResult));
                Project<PlayerAnalyticsData>().iapCount.Value = 1;
                interstitials.ShowInterstitialAds().Subscribe(result => results.Add(result.AdsShowResult));
                interstitials.ShowInterstitialAds(true).Subscribe(result => results.Add(result.AdsShowResult));
                Assert.Equal(new[] { AdsShowResult.FINISHED, AdsShowResult.NONE, AdsShowResult.FINISHED }, results);
            }
        }

        [Fact]
        public void ShopListsPricesAndDiscountsAnUnpaidBuyShowsTheFailureAndGrantsNothingAndRestoreRuns()
        {
            using (var game = new PlayerHarness().Boot())
            {
                SpendAllLives();
                GoHome(game);
                game.Run("click " + Home + "/MainMenu/Play", "frames 60", "click " + Home + "/Lives/Shop", "frames 60");
                Assert.Equal(EnumState.IAP_Shop, UiState);
                string items = game.Run("show " + Home + "/Shop/Items");
                // Carriage returns are removed so the multi-line match works on any line ending.
                // An item with no discount shows an empty Discount.
                Assert.Contains("com.studio.game.coins_small\n    Name \"1000 coins\"\n    Price \"$1.99\"\n    Discount \"\"", items.Replace("\r", ""));
                Assert.Contains("Name \"Starter bundle\"\n    Price \"$2.49\"\n    Discount \"-50%\"", items.Replace("\r", ""));

                // Without a paid store the buy shows the failure modal, and neither coins nor
                // iapCount change.
                game.Run("click " + Home + "/Shop/Items/com.studio.game.starter_bundle", "frames 30");
                Assert.Contains("The purchase failed.", game.Run("show " + Modal));
                Assert.Equal(0, (int)Player().coin.Value);
                Assert.Equal(0, (int)Project<PlayerAnalyticsData>().iapCount.Value);

                // 200 frames pass before Restore is pressed, and its completion shows up in the
                // returned output.
                Assert.Contains("IAP restore done", game.Run("frames 200", "click " + Home + "/Shop/Restore"));
            }
        }

        [Fact]
        public void OnlyAPaidPurchaseGrantsItsPrizesInTheLevelShop()
        {
            using (var game = new PlayerHarness().Boot())
            {
                Project<BookKeepingMatchThreeLoadData>().currentLoadoutData = new LoadoutData(Project<LevelGoalModelLoader>().GetLevelFromLevelNumber(1));
                SceneManager.LoadScene("05-Match-Three");
                game.Run("frames 120");
                UnityEngine.Object.FindObjectOfType<UIEvent>().TriggerChangeActiveState(EnumButtonBehavior.GoToState, EnumState.IAP_Shop);
                game.Run("frames 60");
                Assert.Equal(EnumState.IAP_Shop, UiState);
                const string Buy = "click SceneContext/UI(Clone)/MatchThree(Clone)/Shop/Items/com.studio.game.starter_bundle";

                // The first buy, made before StoreStandIn.Paid is set, grants nothing even after
                // 300 frames.
                game.Run(Buy, "frames 300");
                Assert.Equal(0, (int)Player().coin.Value);

                StoreStandIn.Paid = true;
                // The same buy once paid shows the thank-you modal and grants 3000 coins, 3600 of
                // unlimited life time and one counted purchase.
                game.Run(Buy, "frames 30");
                Assert.Contains("Thank you for your purchase!", game.Run("show " + Modal));
                Assert.Equal(3000, (int)Player().coin.Value);
                Assert.Equal(3600d, (double)Player().unlimitedLifeRemainingTime.Value, 0);
                Assert.Equal(1, (int)Project<PlayerAnalyticsData>().iapCount.Value);
            }
        }

        [Fact]
        public void EachEconomyCallGetsTheServersAnswerOrItsError()
        {
            using (var game = new PlayerHarness().Boot())
            {
                var economy = Project<PFEconomyService>();
                var answers = new List<string>();
                Action<Exception> error = e => answers.Add("error: " + e.Message);
                // The catalog has a hammer costing 30 GC with 2 uses and a chest costing 50 GC
                // that contains a hammer and 5 GC.
                PlayFabAdminAPI.SetCatalogItems(new List<CatalogItem>
                {
                    new CatalogItem { ItemId = "hammer", VirtualCurrencyPrices = new Dictionary<string, uint> { { "GC", 30 } }, Consumable = new CatalogItemConsumableInfo { UsageCount = 2 } },
                    new CatalogItem { ItemId = "chest", VirtualCurrencyPrices = new Dictionary<string, uint> { { "GC", 50 } }, Container = new CatalogItemContainerInfo { ItemContents = new List<string> { "hammer" }, VirtualCurrencyContents = new Dictionary<string, uint> { { "GC", 5 } } } },
                });

                economy.ModifyCurrency("GC", 100).Subscribe(balance => answers.Add("balance " + balance), error);
                // Answers arrive on the next frame. Taking 500 from a balance of 100 fails with an
                // insufficient-funds error.
                economy.ModifyCurrency("GC", -500).Subscribe(balance => answers.Add("balance " + balance), error);
                game.Run("frames 1");
                ItemInstance[] bought = null;
                // The hammer's result goes to bought, not to answers, because its instance id is
                // needed for ConsumeItem after the next frame.
                economy.PurchaseItem("hammer", 30, "GC", null).Subscribe(items => bought = items, error);
                economy.PurchaseItem("chest", 50, "GC", null).Subscribe(items => answers.Add("bought " + items[0].ItemId), error);
                // A price other than the catalog's 30 is refused.
                economy.PurchaseItem("hammer", 10, "GC", null).Subscribe(items => answers.Add("bought cheap"), error);
                game.Run("frames 1");
                // Consuming the hammer leaves 1 of its 2 uses. The final GC balance is 100 − 30 −
                // 50 + 5 from the chest = 25.
                economy.ConsumeItem(bought[0].ItemInstanceId).Subscribe(uses => answers.Add("uses left " + uses), error);
                economy.UnlockContainer("chest").Subscribe(inventory => answers.Add("chest gave " + inventory.Items[0].ItemId + " and " + inventory.VirtualCurrencies["GC"] + " GC"), error);
                economy.RedeemCoupon("FREE").Subscribe(items => answers.Add("coupon"), error);
                economy.ValidateGooglePlayIAP("USD", 199, "{}", "signature").Subscribe(_ => answers.Add("valid"), error);
                game.Run("frames 1");
                economy.GetPlayerInventory().Subscribe(inventory => answers.Add(inventory.Items.Count + " items, " + inventory.VirtualCurrencies["GC"] + " GC"), error);
                economy.GetCatalogItems().Subscribe(catalog => answers.Add(catalog.Length + " in the catalog"), error);
                game.Run("frames 1");

                Assert.Equal(new[]
                {
                    "balance 100", "error: Insufficient funds in GC",
                    "bought chest", "error: Wrong price: the item costs 30",
                    "uses left 1", "chest gave hammer and 5 GC", "error: Coupon FREE not found",
                    "error: Receipt not valid: no Google Play is reached here",
                    "2 items, 25 GC", "2 in the catalog",
                }, answers);
            }
        }

        [Fact]
        public void ChangesAreSavedAndSentToTheCloudAWinPostsTheLevelAndTheNextStartReadsThemBack()
        {
            using (var game = new PlayerHarness().Boot())
            {
                Project<PlayerStateDataMutator>().AddCoin(120);
                Project<PlayerStateDataMutator>().SetLevel(4);
                // The first daily claim adds 50, so the reloaded balance is 120 + 50 = 170.
                Project<DailyRewardService>().CustomClaimDailyReward(new DateTime(2030, 5, 1), result => { }, e => { });
                // The win triggers the cloud save and posts the level to the leaderboard, both of
                // which appear in the output.
                Project<MatchThreeSignal.EndPlaySignal>().Fire(MatchThreeSignal.EndPlaySignal.EndPlaySource.WIN);
                Assert.Contains("Save To Cloud Done\nSuccessfully saved player level to leaderboard", game.Output.Replace("\r", ""));

                // Booting again reads the saved state back into a fresh game.
                game.Boot();
                Assert.Equal(170, (int)Player().coin.Value);
                Assert.Equal(4, (int)Player().level.Value);
                // The last claim day is stored as the day count that BookKeepingAnalyticsData
                // gives for the claim date.
                Assert.Equal(Project<BookKeepingAnalyticsData>().GetDayCount(new DateTime(2030, 5, 1)), (int)Player().dailyRewardLastClaimDay.Value);
                Assert.Equal(1, (int)Player().dailyRewardClaimCount.Value);
            }
        }
    }
}
