/*
 * Exposes a set of debug cheats that change player progress, boosters, offers, ads, quests,
 * notifications and UI state by calling into game services. Services registered in the project
 * container are injected once when the lazily created singleton is first fetched. Scene services,
 * such as UI events, goal signals and reshuffle, are looked up on each call through the current
 * scene context or a scene search, because they exist only while a scene is loaded. Several cheats
 * push a blocker modal, start an async service call and pop the modal in both the success and
 * error callbacks. A second inspector-driven component repeats a few quest and level cheats and
 * keeps its own single instance.
 */
using System;
using System.Collections.Generic;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

namespace Fentaza.Dreamscapes
{
    public class SRDebuggerCheatMediator : MonoBehaviour, ISingletonMonoBehaviour
    {
        private static SRDebuggerCheatMediator _instance;
        
        /// <summary>
        /// Creates or finds the mediator on first access and then injects it from the project
        /// container, so every injected field below is ready before any cheat runs. Unity's
        /// overloaded == also treats a destroyed object as null, so a destroyed instance is fetched
        /// and injected again.
        /// </summary>
        public static SRDebuggerCheatMediator Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = UnitySingleton<SRDebuggerCheatMediator>.GetSingleton(instantiateOnNull: true, createPersistent: false);
                    Zenject.ProjectContext.Instance.Container.Inject(_instance);
                }

                return _instance;
            }
        }

        public bool isSingletonObject => true;

        /// <summary>
        /// Runs FindObjectOfType on every access, so each use searches the scene again; it is null
        /// when no scene context is loaded.
        /// </summary>
        public Zenject.SceneContext CurrentSceneContext => FindObjectOfType<Zenject.SceneContext>();

        /// <summary>
        /// Guards ShowForcedAds so only one interstitial stream is subscribed at a time.
        /// </summary>
        private bool adsStreamRunning;
        /// <summary>
        /// Created on the first ToggleFPSCounter call and reused after that.
        /// </summary>
        private GameObject fpsCounter;
        private bool fpsCounterState;
        /// <summary>
        /// Starts false, so Awake creates the analytics canvas hidden, and ToggleCanvasAnalytics
        /// flips it.
        /// </summary>
        private bool canvasAnalyticsState;

        /// <summary>
        /// These fields are filled by the Inject call in the Instance getter, not by any scene
        /// container.
        /// </summary>
        [Zenject.Inject] private PlayerIAPData playerIapData;
        [Zenject.Inject] private RewardSpriteData rewardSpriteData;
        [Zenject.Inject] private LifeSystem lifeSystem;
        [Zenject.Inject] private PlayerStateDataMutator playerStateDataMutator;
        [Zenject.Inject] private PlayerBoosterDataMutator playerBoosterDataMutator;
        [Zenject.Inject] private PlayerPeriodicChallengeDataMutator playerPeriodicChallengeDataMutator;
        [Zenject.Inject] private PeriodicChallengeSystem periodicChallengeSystem;
        [Zenject.Inject] private CloudSave.ICloudSaveService cloudSaveService;
        [Zenject.Inject] private LocalNotificationService localNotificationService;
        [Zenject.Inject] private AdsMainMenuSystem adsMainMenuSystem;
        [Zenject.Inject] private AdsLifeSystem adsLifeSystem;
        [Zenject.Inject] private AdsService adsService;
        [Zenject.Inject] private BookKeepingLoadData bookKeepingLoadData;
        [Zenject.Inject] private BookKeepingMatchThreeData bookKeepingMatchThreeData;
        [Zenject.Inject] private BookKeepingRewardData bookKeepingRewardData;
        [Zenject.Inject] private BookKeepingDailyRewardData bookKeepingDailyRewardData;
        [Zenject.Inject] private BookKeepingDailyDealData bookKeepingDailyDealData;
        [Zenject.Inject] private SegmentedOfferStore segmentedOfferStore;
        [Zenject.Inject] private DailyRewardService dailyRewardService;
        [Zenject.Inject] private global::Dreamscapes.Quest.QuestSystem questSystem;
        [Zenject.Inject] private PlayerDataManager playerDataManager;
        [Zenject.Inject] private BookKeepingSocialData bookKeepingSocialData;
        [Zenject.Inject] private DailyDealService dailyDealService;
        [Zenject.Inject] private GlobalSignal.IAPOfferSignal iapOfferSignal;

        private void Awake()
        {
            adsStreamRunning = false;

            CanvasAnalytics.Create();

            CanvasAnalytics.Instance.gameObject.SetActive(canvasAnalyticsState);
        }

        /// <summary>
        /// Resolves from the scene container when one exists and otherwise returns default, which
        /// is null for the reference types used here, so callers must null-check.
        /// </summary>
        private T ResolveComponent<T>()
        {
            if (CurrentSceneContext != null)
            {
                return CurrentSceneContext.Container.Resolve<T>();
            }
            else
            {
                return default;
            }
        }

        public void SetLevel(int level)
        {
            playerStateDataMutator.SetLevel(level);
        }

        public void AddCoinMethod(int addCoin)
        {
            playerStateDataMutator.AddCoin(addCoin);
        }

        public void AddLifeMethod(int addLife)
        {
            playerStateDataMutator.AddLife(addLife);
        }

        public void AddDustMethod(int addDust)
        {
            playerStateDataMutator.AddStar(addDust);
        }

        public void SetArea(int area)
        {
            playerStateDataMutator.SetAreaProgress(area);
        }

        /// <summary>
        /// Converts the parts to one number of seconds; for example, 1 h, 30 m and 15 s give 3600 +
        /// 1800 + 15 = 5415.
        /// </summary>
        public void AddUnlimitedLifeTime(double hour, double minute, double second)
        {
            double targetSecond = hour * 3600d;
            targetSecond += minute * 60d;
            targetSecond += second;

            // The reward popup is shown only when a UIEvent exists in the scene, but the life time
            // on the last line is added either way.
            var uiAction = FindObjectOfType<Fentaza.Dreamscapes.UI.UIEvent>();

            if(uiAction != null)
            {
                var testList = new List<IRewardData>();
                // The int cast truncates fractional seconds for display only (90.7 shows as 90),
                // while the life system below receives the full double.
                var testRewardData = new GenericReward(IAPPrizeType.UNLIMITED_LIVES, (int)targetSecond);
                testList.Add(testRewardData);
                var rewards = rewardSpriteData.ConvertRewardsToRewardViewDatas(testList);
                // The title and view data are stored before the state change, so the reward screen
                // can read them when it opens.
                bookKeepingRewardData.SetRewardTitle("CHEAT");
                bookKeepingRewardData.SetRewardViewData(rewards);

                uiAction.TriggerChangeActiveState(Fentaza.Dreamscapes.UI.EnumButtonBehavior.GoToState,
                    Fentaza.Dreamscapes.UI.EnumState.MainMenu_Reward, default);
            }

            lifeSystem.AddUnlimitedLifeRemainingTime(string.Empty, targetSecond);
        }

        public void SetPCLevel(string pcid, int level)
        {
            playerPeriodicChallengeDataMutator.SetLevel(pcid, level);
        }
        /// <summary>
        /// Unlocks the booster before adding to its amount, so the granted boosters can be used at
        /// once.
        /// </summary>
        public void AddShovelMethod(BoosterType boosterType, int shovelAmount)
        {
            playerBoosterDataMutator.SetBoosterUnlock(boosterType, true);
            playerBoosterDataMutator.AddBoosterAmount(boosterType, shovelAmount, PlayerBoosterSource.PLAYER);
        }

        public void AddBoosterMethod(BoosterType boosterType, int boosterAmount)
        {
            playerBoosterDataMutator.SetBoosterUnlock(boosterType, true);
            playerBoosterDataMutator.AddBoosterAmount(boosterType, boosterAmount, PlayerBoosterSource.PLAYER);
        }

        /// <summary>
        /// Unlocks six booster types and then sets each to 3 with SetBoosterAmount, unlike the
        /// add-based cheats above, whatever amount was held before.
        /// </summary>
        public void UnlockAllBooster()
        {
            playerBoosterDataMutator.SetBoosterUnlock(BoosterType.SHOVEL, true);
            playerBoosterDataMutator.SetBoosterUnlock(BoosterType.SHOVEL_STRIPE, true);
            playerBoosterDataMutator.SetBoosterUnlock(BoosterType.SHOVEL_AREA, true);
            playerBoosterDataMutator.SetBoosterUnlock(BoosterType.STRIPE_AREA, true);
            playerBoosterDataMutator.SetBoosterUnlock(BoosterType.RAINBOW, true);
            playerBoosterDataMutator.SetBoosterUnlock(BoosterType.DOUBLE_FLYING, true);

            playerBoosterDataMutator.SetBoosterAmount(BoosterType.SHOVEL, 3, PlayerBoosterSource.PLAYER, true);
            playerBoosterDataMutator.SetBoosterAmount(BoosterType.SHOVEL_STRIPE, 3, PlayerBoosterSource.PLAYER, true);
            playerBoosterDataMutator.SetBoosterAmount(BoosterType.SHOVEL_AREA, 3, PlayerBoosterSource.PLAYER, true);
            playerBoosterDataMutator.SetBoosterAmount(BoosterType.STRIPE_AREA, 3, PlayerBoosterSource.PLAYER, true);
            playerBoosterDataMutator.SetBoosterAmount(BoosterType.RAINBOW, 3, PlayerBoosterSource.PLAYER, true);
            playerBoosterDataMutator.SetBoosterAmount(BoosterType.DOUBLE_FLYING, 3, PlayerBoosterSource.PLAYER, true);
        }

        public void ToggleFPSCounter()
        {
            // Creates the counter object lazily; the first toggle turns the state from false to
            // true and so shows it.
            if (fpsCounter == null)
            {
                fpsCounter = new GameObject("FPSCounter");
                fpsCounter.AddComponent<CodeStage.AdvancedFPSCounter.AFPSCounter>();
            }
            fpsCounterState = !fpsCounterState;
            fpsCounter.SetActive(fpsCounterState);
        }

        public void ToggleCanvasAnalytics()
        {
            canvasAnalyticsState = !canvasAnalyticsState;
            CanvasAnalytics.Instance.gameObject.SetActive(canvasAnalyticsState);
        }

        /// <summary>
        /// Needs a loaded scene whose container can resolve UIEvent, because the resolved value is
        /// used without a null check.
        /// </summary>
        public void ShowUI(Fentaza.Dreamscapes.UI.EnumState targetState)
        {
            var uiAction = ResolveComponent<Fentaza.Dreamscapes.UI.UIEvent>();

            uiAction.ShowUIOnly(targetState);
        }

        public void HideUI(Fentaza.Dreamscapes.UI.EnumState targetState)
        {
            var uiAction = ResolveComponent<Fentaza.Dreamscapes.UI.UIEvent>();

            uiAction.HideUIOnly(targetState);
        }
        /// <summary>
        /// Spends one "COINS" try and then logs the life system's view next to the player state
        /// data's view, so a mismatch between the two stores shows up in one log entry.
        /// </summary>
        public void DebugRewardAds()
        {
            string currentCurrency = "COINS"; 

            lifeSystem.DecreaseLife(currentCurrency, 1, true);

            string log = $"REWARD ADS {currentCurrency}";
            log += "\n";
            log += $"CURRENT ADS CHANCE (LIFE SYSTEM): {lifeSystem.CurrentLife(currentCurrency)}";
            log += "\n";
            log += $"CURRENT ADS CHANCE (PlayerStateData): {playerStateDataMutator.GetWatchRewardAdsTryCount(currentCurrency)}";
            log += "\n";
            log += $"ADS LAST CHANGED (LIFE SYSTEM): {lifeSystem.LifeLastChanged(currentCurrency)}";
            log += "\n";
            log += $"ADS LAST CHANGED (PlayerStateData): {playerStateDataMutator.GetWatchRewardAdsLastChanged(currentCurrency)}";
            log += "\n";
            log += $"VALID WATCH ADS (PlayerStateData): {playerStateDataMutator.IsValidToWatchRewardAds(currentCurrency)}";
            log += "\n";

            Debug.Log(log);
        }

        /// <summary>
        /// Writing 0 puts the last loadout ad time as far back as possible, so any cooldown
        /// measured from it counts as over.
        /// </summary>
        public void ResetLastLoadoutAds()
        {
            playerStateDataMutator.SetLastLoadoutAdsTime(0);
        }

        public void SaveToCloud()
        {
            // Uploads the current local player JSON under the "CloudSave" key and reports only
            // success or the error message to the log.
            cloudSaveService.SaveToCloud("CloudSave", playerDataManager.LoadLocalPlayerDataJSON(), 
                (result) =>
                {
                    if (result.IsSuccess == true)
                    {
                        Debug.Log("Save To Cloud Done");
                    }
                    else
                    {
                        Debug.Log("Save To Cloud Error : " + result.ErrorMessage);
                    }
                });
        }

        public void PushAllNotifications()
        {
            localNotificationService.LocalNotification_PushOnDisposeNotifications();
        }

        public void ClearNotifications()
        {
            localNotificationService.LocalNotification_CancelAllNotifications();
        }

        /// <summary>
        /// Sets life to 4, re-enables the main-menu reward widget and replenishes ad chances before
        /// nudging the widget list.
        /// </summary>
        public void ReviveRewardAdsWidget()
        {
            playerStateDataMutator.SetLife(4);

            adsMainMenuSystem.ReEnableRewardWidgetAds();
            adsLifeSystem.ReplenishAds();

            ///Force Update Widget
            bookKeepingLoadData.widgetList.Add(new Fentaza.Dreamscapes.WidgetViewModelData());
            // Adding an empty item and removing it right away leaves the list's contents
            // unchanged; only the change events from the two calls have any effect.
            bookKeepingLoadData.widgetList.RemoveAt(bookKeepingLoadData.widgetList.Count - 1);
        }

        public void ShowForcedAds()
        {
            // A second call while an ad is running does nothing, which prevents overlapping
            // interstitial subscriptions.
            if (adsStreamRunning == false)
            {
                Debug.Log("Showing Ads");
                adsStreamRunning = true;

                adsService.ShowInterstitialAds().Subscribe(
                    (res) => {
                        Debug.Log("Ads Result " + res.AdsShowResult);
                        // The flag is cleared in the result, error and completion handlers, so
                        // whichever one the stream ends with lets the next ad request run.
                        adsStreamRunning = false;
                    },
                    (ex) => {
                        Debug.LogError("Ads Error " + ex.Message);
                        adsStreamRunning = false;
                    },
                    () =>
                    {
                        Debug.Log("Ads Finished");

                        adsStreamRunning = false;
                    }
                );
            }
        }

        public void SetPeriodicChallengeExpired()
        {
            // Sets every loaded challenge's expiry and every challenge widget's end date to the
            // current local time, so both the data and the widgets treat them as ended.
            if(periodicChallengeSystem.periodicChallengeData.Count > 0)
            {
                foreach (var challenge in periodicChallengeSystem.periodicChallengeData)
                {
                    challenge.Value.expiryDate = System.DateTime.Now;
                }
            }

            for (int i = 0; i < bookKeepingLoadData.widgetPeriodicChallengeList.Count; i++)
            {
                bookKeepingLoadData.widgetPeriodicChallengeList[i].endDate = System.DateTime.Now;
            }

            ///Force Update Widget
            bookKeepingLoadData.widgetList.Add(new Fentaza.Dreamscapes.WidgetViewModelData());
            bookKeepingLoadData.widgetList.RemoveAt(bookKeepingLoadData.widgetList.Count - 1);
        }

        public void ChangeLanguage(LocalizationLang lang)
        {
            // The enum value is converted to its string form, and that string becomes the active
            // localization language.
            I2.Loc.LocalizationManager.CurrentLanguage = CodeBureau.StringEnum.GetStringValue(lang);
        }

        /// <summary>
        /// Sets the total and the resettable win-streak counters to the same value so they agree.
        /// </summary>
        public void SetWinStreak(int amount)
        {
            playerStateDataMutator.SetWinStreakCount(amount);
            playerStateDataMutator.SetWinStreakResetableCount(amount);
        }

        public void SetWinLevelCount(int amount)
        {
            playerStateDataMutator.SetPlayerGownWinLevelCount(amount);
        }

        /// <summary>
        /// Passes the negated amount to every goal; for example, addAmount 3 calls AddProgress(-3)
        /// on each goal progress.
        /// </summary>
        public void AddGoalMethod(int addAmount)
        {
            int goalListCount = bookKeepingMatchThreeData.goalProgresses.Count;

            GoalObjectPool goalObjectPool = GameObject.FindObjectOfType<GoalObjectPool>();

            // Null outside a match scene; the progress still changes, but no refresh signal is
            // fired for the goal views.
            MatchThreeSignal.GoalRefreshSignal goalRefreshSignal = ResolveComponent<MatchThreeSignal.GoalRefreshSignal>();

            for (int i = 0; i < goalListCount; i++)
            {
                bookKeepingMatchThreeData.goalProgresses[i].AddProgress(-addAmount);

                if(goalRefreshSignal != null)
                {
                    goalRefreshSignal.Fire(bookKeepingMatchThreeData.goalProgresses[i].goal.dataTarget);
                }
            }
        }

        /// <summary>
        /// Sets each goal's progress to its target minus the amount; for example, a target of 20
        /// and an amount of 5 give a progress of 15.
        /// </summary>
        public void SetGoalMethod(int amount)
        {
            int goalListCount = bookKeepingMatchThreeData.goalProgresses.Count;

            GoalObjectPool goalObjectPool = GameObject.FindObjectOfType<GoalObjectPool>();

            MatchThreeSignal.GoalRefreshSignal goalRefreshSignal = ResolveComponent<MatchThreeSignal.GoalRefreshSignal>();

            for (int i = 0; i < goalListCount; i++)
            {
                bookKeepingMatchThreeData.goalProgresses[i].SetProgress(bookKeepingMatchThreeData.goalProgresses[i].Target - amount);

                if (goalRefreshSignal != null)
                {
                    goalRefreshSignal.Fire(bookKeepingMatchThreeData.goalProgresses[i].goal.dataTarget);
                }
            }
        }

        /// <summary>
        /// Reshuffles only when a game controller exists, the game is in the ON_IDLE_0 state and a
        /// reshuffle system can be resolved; otherwise it does nothing.
        /// </summary>
        public void ReshuffleMatchThree()
        {
            if (GameController.Instance == null)
            {
                return;
            }

            if (GameController.Instance.currentGameState == GameState.ON_IDLE_0)
            {
                var reshuffleSystem = ResolveComponent<ReshuffleSystem>();
                if(reshuffleSystem != null)
                {
                    reshuffleSystem.Reshuffle();
                }
            }
        }

        public void SetLoseStreakCount(int count)
        {
            playerStateDataMutator.SetPlayerLoseStreakCount(count);
        }

        public void ResetLastShownOfferTimer()
        {
            // Sets the last offer time to its type's default value.
            playerIapData.lastTimeShowOffer = default;
        }

        public void RemoveCurrentActiveOffer()
        {
            segmentedOfferStore.ResetActiveOffer();
        }

        /// <summary>
        /// Clears the online bundle first and then resets the active offer.
        /// </summary>
        public void RemoveOnlineOffer()
        {
            segmentedOfferStore.onlineOfferBundle = null;

            RemoveCurrentActiveOffer();
        }

        public void SetSumIapTransaction(int value)
        {
            playerIapData.sumIapTransaction = value;
        }

        public void SetIapBuyCount(int value)
        {
            playerIapData.totalIapTransactionCount = value;
        }

        public void ResetShowedOfferHistory()
        {
            playerIapData.showedOffers.Clear();
        }

        public void ResetRejectedOfferHistory()
        {
            playerIapData.rejectedOffers.Clear();
        }

        public void ResetBoughtOfferHistory()
        {
            playerIapData.boughtOffers.Clear();
        }

        /// <summary>
        /// Builds an online bundle with no conditions and a single reward of 2 coins, and replaces
        /// any online bundle already stored.
        /// </summary>
        public void CreateDummyOnlineOfferBundle()
        {
            segmentedOfferStore.onlineOfferBundle = new OfferBundle()
            {
                ID = "dummy_online_bundle",
                iapID = "com.fentaza.garden.seasonal3",
                imagePath = "https://assets.studio.example/royal-garden-tales/staging/announcement-banners/en/banner-open_iap-adventure_package_1.jpg",
                widgetID = 0,
                priority = 0,
                duration = 172800f,
                maxTransaction = -1,
                displayedDiscountValue = "0",

                conditions = new List<SegmentedOfferCondition>(),

                rewards = new List<GenericReward>()
                {
                    new GenericReward()
                    {
                        RewardType = IAPPrizeType.COIN,
                        Amount = 2
                    }
                },

                resetRejectedOffers = new List<string>(),

                offerBundleType = OfferBundleTypes.ONLINE,
            };
        }

        public void RejectCurrentOffer()
        {
            // The rejection signal is fired before the reset, because the reset clears the active
            // offer whose ID the signal carries.
            iapOfferSignal.Fire(new IAPOfferData(AnalyticsConst.IAPOfferType.OFFER_REJECTED, segmentedOfferStore.activeOfferBundle.ID, string.Empty));

            segmentedOfferStore.ResetActiveOffer();
        }

        /// <summary>
        /// Does nothing when no UIEvent is in the scene; otherwise a blocker modal covers the UI
        /// until the async claim calls back.
        /// </summary>
        public void ClaimDailyReward()
        {
            var uiAction = FindObjectOfType<Fentaza.Dreamscapes.UI.UIEvent>();

            if(uiAction != null)
            {
                uiAction.TriggerChangeActiveState(Fentaza.Dreamscapes.UI.EnumButtonBehavior.GoToState, Fentaza.Dreamscapes.UI.EnumState.Transition_BlockerModal, default);

                dailyRewardService.ClaimDailyReward(
                    (res) =>
                    {
                        uiAction.TriggerChangeActiveState(Fentaza.Dreamscapes.UI.EnumButtonBehavior.PopState, Fentaza.Dreamscapes.UI.EnumState.None, default);

                        // The unseen result is cleared after the daily reward screen is opened, so
                        // the same result is not shown a second time.
                        if (bookKeepingDailyRewardData.unseenDailyRewardResultData != null)
                        {
                            uiAction.TriggerChangeActiveState(Fentaza.Dreamscapes.UI.EnumButtonBehavior.GoToState, Fentaza.Dreamscapes.UI.EnumState.DailyReward, default);
                            bookKeepingDailyRewardData.unseenDailyRewardResultData = null;
                        }
                    },
                    (err) =>
                    {
                        uiAction.TriggerChangeActiveState(Fentaza.Dreamscapes.UI.EnumButtonBehavior.PopState, Fentaza.Dreamscapes.UI.EnumState.None, default);
                        // On any error, the blocker is popped and a modal with the
                        // "notif-no-connection" key is shown, whatever the error was.
                        uiAction.TriggerChangeActiveState(Fentaza.Dreamscapes.UI.EnumButtonBehavior.GoToState, Fentaza.Dreamscapes.UI.EnumState.Modal, new Fentaza.Dreamscapes.UI.ModalStruct("notif-no-connection", null, null, null));
                    });
            }
        }

        /// <summary>
        /// Parses the date with DateTime.TryParse using the current culture and claims for that
        /// date in place of today.
        /// </summary>
        public void CustomClaimDailyReward(string claimDateStr)
        {
            var uiAction = FindObjectOfType<Fentaza.Dreamscapes.UI.UIEvent>();

            if (uiAction != null)
            {
                uiAction.TriggerChangeActiveState(Fentaza.Dreamscapes.UI.EnumButtonBehavior.GoToState, Fentaza.Dreamscapes.UI.EnumState.Transition_BlockerModal, default);

                DateTime resultDateTime = DateTime.Now;

                // If the date string fails to parse, nothing is claimed and the blocker modal pushed
                // above is popped.
                if (DateTime.TryParse(claimDateStr, out resultDateTime))
                {
                    dailyRewardService.CustomClaimDailyReward(resultDateTime,
                       (res) =>
                       {
                           uiAction.TriggerChangeActiveState(Fentaza.Dreamscapes.UI.EnumButtonBehavior.PopState, Fentaza.Dreamscapes.UI.EnumState.None, default);

                           if (bookKeepingDailyRewardData.unseenDailyRewardResultData != null)
                           {
                               uiAction.TriggerChangeActiveState(Fentaza.Dreamscapes.UI.EnumButtonBehavior.GoToState, Fentaza.Dreamscapes.UI.EnumState.DailyReward, default);
                               bookKeepingDailyRewardData.unseenDailyRewardResultData = null;
                           }
                       },
                       (err) =>
                       {
                           uiAction.TriggerChangeActiveState(Fentaza.Dreamscapes.UI.EnumButtonBehavior.PopState, Fentaza.Dreamscapes.UI.EnumState.None, default);
                           uiAction.TriggerChangeActiveState(Fentaza.Dreamscapes.UI.EnumButtonBehavior.GoToState, Fentaza.Dreamscapes.UI.EnumState.Modal, new Fentaza.Dreamscapes.UI.ModalStruct("notif-no-connection", null, null, null));
                       });
                }
                else
                {
                    uiAction.TriggerChangeActiveState(Fentaza.Dreamscapes.UI.EnumButtonBehavior.PopState, Fentaza.Dreamscapes.UI.EnumState.None, default);
                }
            }
        }

        /// <summary>
        /// Follows the same blocker, call and pop flow as the daily reward claim, and shares its
        /// callbacks with GetCustomDailyDeal.
        /// </summary>
        public void GetDailyDeal()
        {
            var uiAction = FindObjectOfType<Fentaza.Dreamscapes.UI.UIEvent>();

            if (uiAction != null)
            {
                uiAction.TriggerChangeActiveState(Fentaza.Dreamscapes.UI.EnumButtonBehavior.GoToState, Fentaza.Dreamscapes.UI.EnumState.Transition_BlockerModal, default);

                dailyDealService.GetDailyDeal(
                    (res) =>
                    {
                        OnDailyDealSuccess(uiAction);
                    },
                    (err) =>
                    {
                        OnDailyDealError(uiAction);
                    });
            }
        }

        public void GetCustomDailyDeal()
        {
            var uiAction = FindObjectOfType<Fentaza.Dreamscapes.UI.UIEvent>();

            if (uiAction != null)
            {
                uiAction.TriggerChangeActiveState(Fentaza.Dreamscapes.UI.EnumButtonBehavior.GoToState, Fentaza.Dreamscapes.UI.EnumState.Transition_BlockerModal, default);

                dailyDealService.GetCustomDailyDeal(
                   (res) =>
                   {
                       OnDailyDealSuccess(uiAction);
                   },
                   (err) =>
                   {
                       OnDailyDealError(uiAction);
                   });
            }
        }
        
        ///Common On Daily Deal Process
        private void OnDailyDealSuccess(Fentaza.Dreamscapes.UI.UIEvent uiAction)
        {
            uiAction.TriggerChangeActiveState(Fentaza.Dreamscapes.UI.EnumButtonBehavior.PopState, Fentaza.Dreamscapes.UI.EnumState.None, default);

            // A successful fetch opens the daily deal screen only if the stored deal is valid;
            // otherwise only the blocker is removed.
            if (bookKeepingDailyDealData.IsDailyDealValid)
            {
                uiAction.TriggerChangeActiveState(Fentaza.Dreamscapes.UI.EnumButtonBehavior.GoToState, Fentaza.Dreamscapes.UI.EnumState.DailyDeal, default);
            }
        }

        ///Common On Daily Deal Process
        private void OnDailyDealError(Fentaza.Dreamscapes.UI.UIEvent uiAction)
        {
            uiAction.TriggerChangeActiveState(Fentaza.Dreamscapes.UI.EnumButtonBehavior.PopState, Fentaza.Dreamscapes.UI.EnumState.None, default);
            uiAction.TriggerChangeActiveState(Fentaza.Dreamscapes.UI.EnumButtonBehavior.GoToState, Fentaza.Dreamscapes.UI.EnumState.Modal, new Fentaza.Dreamscapes.UI.ModalStruct("notif-no-connection", null, null, null));
        }

        /// <summary>
        /// Uses the looked-up quest only for its prerequisite IDs; each prerequisite quest is
        /// removed and then added again by its ID.
        /// </summary>
        public void AddQuest(string addedQuestId)
        {
            var tryGetQuest = questSystem.GetQuest(addedQuestId);

            foreach (var item in tryGetQuest.Prerequisite)
            {
                var requisite = questSystem.GetQuest(item);
                questSystem.RemoveQuest(requisite);
                questSystem.AddQuest(requisite.questId);
            }
        }

        public void ResetAskLifeFriendList()
        {
            // Each reset assigns a new empty list or a default time rather than clearing the old
            // list in place.
            bookKeepingSocialData.playerSocialData.askedLifeFriendList = new List<string>();
        }

        public void ResetSendLifeFriendList()
        {
            bookKeepingSocialData.playerSocialData.sentLifeFriendList = new List<string>();
        }

        public void ResetLastAskLifeTime()
        {
            bookKeepingSocialData.playerSocialData.lastAskLifeTime = default;
        }

        public void ResetLastSendLifeTime()
        {
            bookKeepingSocialData.playerSocialData.lastSendLifeTime = default;
        }

        static System.Action<CloudSave.ICloudSaveResult<string>> dch;
    }
}

/// <summary>
/// Keeps one instance, set in Awake, with buttons shown in the inspector that change the level, win
/// the current match and add or finish quests through injected services.
/// </summary>
public class TempCheatScript : MonoBehaviour
{
    private static TempCheatScript instance;
    public static TempCheatScript Instance
    {
        get
        {
            // Null until some instance has run Awake.
            return instance;
        }
    }

    [Zenject.Inject] private Fentaza.Dreamscapes.BookKeepingQuestData questData;
    [Zenject.Inject] private Fentaza.Dreamscapes.PlayerStateDataMutator playerStateDataMutator;
    [Zenject.Inject] private Fentaza.Dreamscapes.PlayerDataManager playerDataManager;
    [Zenject.Inject] private Fentaza.Dreamscapes.GlobalSignal.QuestFinishedPendingSignal questFinishedPendingSignal;
    [Zenject.Inject] private Fentaza.Dreamscapes.BookKeepingQuestData bookKeepingQuestData;
    [Zenject.Inject] private Dreamscapes.Quest.QuestSystem questSystem;

    [AdvancedInspector.Group("Set Level")]
    [SerializeField] int level = 1;

    /// <summary>
    /// Sets the level and then saves the player state data right away, unlike the mediator's
    /// SetLevel, which only changes the data.
    /// </summary>
    [AdvancedInspector.Inspect]
    [AdvancedInspector.Group("Set Level")]
    public void SetLevel()
    {
        playerStateDataMutator.SetLevel(level);
        playerDataManager.SavePlayerStateData();
    }

    [AdvancedInspector.Inspect]
    public void WinMatch()
    {
        // Changes the game state to ON_WIN directly, so it needs a live game controller.
        GameController.Instance.ChangeGameState(GameState.ON_WIN);
    }

    [AdvancedInspector.Group("Add Quest")]
    [SerializeField]
    private string addedQuestId = "Axx-Dxx-xx";

    [AdvancedInspector.Group("Add Quest")]
    [AdvancedInspector.Inspect]
    public void AddQuest()
    {
        var tryGetQuest = questSystem.GetQuest(addedQuestId);

        foreach (var item in tryGetQuest.Prerequisite)
        {
            var requisite = questSystem.GetQuest(item);
            questSystem.RemoveQuest(requisite);
            questSystem.AddQuest(requisite.questId);
        }
    }

    [AdvancedInspector.Group("Finish Quest")]
    [SerializeField]
    private string toFinishQuestId = "A01-D01-01";

    [AdvancedInspector.Group("Finish Quest")]
    [AdvancedInspector.Inspect]
    public void FinishQuest()
    {
        // Throws when the ID is not found, so a typo fails loudly rather than setting an empty
        // finished quest.
        var tryGetQuest = questSystem.GetQuest(toFinishQuestId);

        if(tryGetQuest == null)
        {
            throw new System.Exception("Null Quest dude");
        }

        // The finished quest is stored before the signal is fired, so listeners that handle the
        // signal can read it.
        bookKeepingQuestData.finishedQuest = new Dreamscapes.Quest.FinishedQuest(tryGetQuest);

        questFinishedPendingSignal.Fire();
    }

    private void Awake()
    {
        // A second instance destroys its whole game object and keeps the first one registered.
        if (instance != null && instance != this)
        {
            Destroy(this.gameObject);
            return;
        }
        else
        {
            instance = this;
        }
    }
}
