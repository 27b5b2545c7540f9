/*
 * Keeps stored player data in step with the running game. It watches reactive player-data
 * properties, signals, quest events, scene loads and app pause, and answers each with the matching
 * save on playerDataManager. Some events also upload the whole local save as JSON through
 * cloudSaveService, and a won match posts the level to a leaderboard. Initialize wires everything
 * and Dispose undoes it, through Zenject's IInitializable and IDisposable. UniRx subscriptions
 * share one CompositeDisposable, while signals and C# events are removed one by one. The shared
 * isInited flag keeps most handlers from saving while Initialize is still subscribing.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using Dreamscapes.Quest;
using System;
using UniRx;
using UnityEngine;
using UnityEngine.SceneManagement;
using Zenject;
using Fentaza.CloudSave;

namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// Holds no player data itself: every field is injected, and all persisting is handed to
    /// playerDataManager, cloudSaveService or socialService.
    /// </summary>
    public class PlayerDataEventListener : IInitializable, IDisposable
    {
        /// <summary>
        /// Every save and cloud upload below goes through this manager; the handlers only choose
        /// which of its save methods to call.
        /// </summary>
        [Inject]
        private PlayerDataManager playerDataManager;
        /// <summary>
        /// The injected player-data containers from here down expose the reactive members that the
        /// Init methods subscribe to.
        /// </summary>
        [Inject]
        private PlayerStateData playerStateData;
        [Inject]
        private PlayerBoosterData playerBoosterData;
        [Inject]
        private PlayerQuestData playerQuestData;
        [Inject]
        private PlayerAudioSettingData playerAudioSettingData;
        [Inject]
        private PlayerAnalyticsData playerAnalyticsData;
        [Inject]
        private PlayerIAPData playerIapData;
        [Inject]
        private PlayerTutorialData playerTutorialData;
        [Inject]
        private PlayerSaveMetaData playerSaveMetaData;
        /// <summary>
        /// questSystem raises plain C# events, so it is hooked with += and -= rather than Listen
        /// and Unlisten.
        /// </summary>
        [Inject]
        private QuestSystem questSystem;
        /// <summary>
        /// Each signal from here down is hooked with Listen, in Initialize or in
        /// InitPlayerPeriodicChallengeDataEvent, and each has a matching Unlisten in Dispose.
        /// </summary>
        [Inject]
        private IAPSuccessSignal iapSuccessSignal;
        [Inject]
        private GlobalSignal.QuestFinishedSignal questFinishedSignal;
        [Inject]
        private EnvironmentSignal.ChangeDecorationSignal changeDecorationSignal;
        /// <summary>
        /// Receives the whole local save as one JSON string in SaveToCloud.
        /// </summary>
        [Inject]
        private ICloudSaveService cloudSaveService;
        /// <summary>
        /// Used only by SaveLastClearedLevel to post the player's level after a win.
        /// </summary>
        [Inject]
        private SocialService socialService;
        [Inject]
        private GlobalSignal.OnApplicationPauseSignal onApplicationPauseSignal;
        [Inject]
        private GlobalSignal.GetRewardSignal rewardSignal;
        [Inject]
        private GlobalSignal.EncounterIAPSignal encounterIAPSignal;
        [Inject]
        private GlobalSignal.IncentAdsShowSignal incentAdsShowSignal;
        [Inject]
        private MatchThreeSignal.EndPlaySignal endMatchThreeSignal;
        [Inject]
        private GlobalSignal.ClaimDailyRewardSignal claimDailyRewardSignal;
        [Inject]
        private PeriodicChallengeSignal.LifeChangedSignal lifeChangedSignal;
        [Inject]
        private PeriodicChallengeSignal.LevelChangedSignal levelChangedSignal;

        /// <summary>
        /// False until the last step of Initialize; most handlers check it so that calls raised by
        /// subscribing itself write nothing. Nothing here sets it back to false.
        /// </summary>
        private bool isInited;

        /// <summary>
        /// Collects every UniRx subscription so Dispose can end them all with one Clear call.
        /// </summary>
        private CompositeDisposable disposables;
        
        /// <summary>
        /// Order matters here: disposables must exist before the first AddTo, and isInited is set
        /// only after every subscription is in place.
        /// </summary>
        public void Initialize()
        {
            // Fires for every scene load, including loading scenes, which OnSceneLoaded filters
            // out.
            SceneManager.sceneLoaded += OnSceneLoaded;

            questSystem.onQuestAdded += HandleOnQuestAdded;
            questSystem.onQuestRemoved += HandleOnQuestRemoved;
            questFinishedSignal.Listen(HandleOnQuestFinished);
            iapSuccessSignal.Listen(HandleIAPSuccessSignal);
            changeDecorationSignal.Listen(HandleChangeDecoration);
            claimDailyRewardSignal.Listen(HandleClaimDailyReward);
            // rewardSignal and encounterIAPSignal go straight to SaveToCloud, uploading whatever
            // is saved locally with no local save first.
            rewardSignal.Listen(SaveToCloud);
            encounterIAPSignal.Listen(SaveToCloud);
            incentAdsShowSignal.Listen(HandleOnIncentAdsFinished);

            // Created before every subscription below, which each go into it with AddTo, so that
            // Dispose ends them all.
            disposables = new CompositeDisposable();

            // ObserveEveryValueChanged polls the selected value, once per frame by default in
            // UniRx, and emits when it differs from the last one seen. These callbacks skip the
            // isInited check that the Init methods use. A coin change therefore leads to both a
            // cloud upload here and the SavePlayerCoinData call set up in
            // InitPlayerStateDataEvent.
            playerStateData.coin.ObserveEveryValueChanged(arg1 => arg1.Value).Subscribe(x =>
            {
                SaveToCloud();
            }).AddTo(disposables);

            // The six booster watches follow the same pattern; only the player-owned properties
            // upload, and the system-owned ones are saved locally only, in
            // InitPlayerBoosterDataEvent.
            playerBoosterData.shovel.ObserveEveryValueChanged(x => x.Value).Subscribe(x =>
            {
                SaveToCloud();
            }).AddTo(disposables);

            playerBoosterData.shovelStripe.ObserveEveryValueChanged(x => x.Value).Subscribe(x =>
            {
                SaveToCloud();
            }).AddTo(disposables);

            playerBoosterData.shovelArea.ObserveEveryValueChanged(x => x.Value).Subscribe(x =>
            {
                SaveToCloud();
            }).AddTo(disposables);

            playerBoosterData.boosterStripeArea.ObserveEveryValueChanged(x => x.Value).Subscribe(x =>
            {
                SaveToCloud();
            }).AddTo(disposables);

            playerBoosterData.boosterRainbow.ObserveEveryValueChanged(x => x.Value).Subscribe(x =>
            {
                SaveToCloud();
            }).AddTo(disposables);

            playerBoosterData.boosterDoubleFlying.ObserveEveryValueChanged(x => x.Value).Subscribe(x =>
            {
                SaveToCloud();
            }).AddTo(disposables);

            // The end-of-play handler uploads and, on a win, posts to the leaderboard.
            endMatchThreeSignal.Listen(HandleEndMatchThree);

            // Each Init method adds to disposables, so these calls must stay after its creation;
            // they run while isInited is still false.
            InitPlayerStateDataEvent();
            InitPlayerBoosterDataEvent();
            InitPlayerQuestDataEvent();
            InitPlayerAudioDataEvent();
            InitPlayerAnalyticsDataEvent();
            InitPlayerTutorialDataEvent();
            InitPlayerIapDataEvent();
            InitPlayerPeriodicChallengeDataEvent();
            InitPlayerSaveMetaDataEvent();

            // Registered last among the listeners, just before the flag is raised.
            onApplicationPauseSignal.Listen(HandleApplicationPauseSignal);

            // From here on, the isInited-gated handlers save on every change.
            isInited = true;
        }
        /// <summary>
        /// Expects Initialize to have run, since disposables is created only there.
        /// </summary>
        public void Dispose()
        {
            SceneManager.sceneLoaded -= OnSceneLoaded;

            questSystem.onQuestAdded -= HandleOnQuestAdded;
            questSystem.onQuestRemoved -= HandleOnQuestRemoved;
            questFinishedSignal.Unlisten(HandleOnQuestFinished);
            iapSuccessSignal.Unlisten(HandleIAPSuccessSignal);
            rewardSignal.Unlisten(SaveToCloud);
            encounterIAPSignal.Unlisten(SaveToCloud);
            endMatchThreeSignal.Unlisten(HandleEndMatchThree);
            claimDailyRewardSignal.Unlisten(HandleClaimDailyReward);
            changeDecorationSignal.Unlisten(HandleChangeDecoration);
            // These two were registered in InitPlayerPeriodicChallengeDataEvent rather than
            // directly in Initialize.
            lifeChangedSignal.Unlisten(HandleLifeChanged);
            levelChangedSignal.Unlisten(HandleLevelChanged);
            incentAdsShowSignal.Unlisten(HandleOnIncentAdsFinished);
            
            // Clear disposes every held subscription but leaves the composite itself usable.
            disposables.Clear();

            onApplicationPauseSignal.Unlisten(HandleApplicationPauseSignal);
        }

        /// <summary>
        /// Saves locally the four pieces a decoration change touches, then uploads. SaveToCloud
        /// reads LoadLocalPlayerDataJSON at the moment it is called, so it runs after the local
        /// saves.
        /// </summary>
        private void HandleChangeDecoration()
        {
            playerDataManager.SavePlayerCoinData();
            playerDataManager.SavePlayerDecorationData();
            playerDataManager.SavePlayerStarData();
            playerDataManager.SavePlayerQuestData();

            SaveToCloud();
        }

        /// <summary>
        /// Maps each player-state property to its own save method. If a property replays its
        /// current value on subscribe, as UniRx's ReactiveProperty does, that first call arrives
        /// while isInited is false and is skipped. For example, a level loaded as 12 causes no save
        /// at startup, but a later change to 13 calls SavePlayerLevelData.
        /// </summary>
        private void InitPlayerStateDataEvent()
        {
            playerStateData.level.Subscribe(obj =>
            {
                if (isInited)
                {
                    playerDataManager.SavePlayerLevelData();
                }
            }).AddTo(disposables);

            playerStateData.life.Subscribe(obj =>
            {
                if (isInited)
                {
                    playerDataManager.SavePlayerLifeData();
                }
            }).AddTo(disposables);

            playerStateData.lifeLastChanged.Subscribe(obj =>
            {
                if (isInited)
                {
                    playerDataManager.SavePlayerLastLifeAddedData();
                }
            }).AddTo(disposables);

            playerStateData.coin.Subscribe(obj =>
            {
                if (isInited)
                {
                    playerDataManager.SavePlayerCoinData();
                }
            }).AddTo(disposables);

            playerStateData.star.Subscribe(obj =>
            {
                if (isInited)
                {
                    playerDataManager.SavePlayerStarData();
                }
            }).AddTo(disposables);

            playerStateData.playerEverPlayOn.Subscribe(obj =>
            {
                if (isInited)
                {
                    playerDataManager.SaveEverPlayOnData();
                }
            }).AddTo(disposables);

            playerStateData.currentLanguage.Subscribe(obj =>
            {
                if (isInited)
                {
                    playerDataManager.SaveCurrentLanguage();
                }
            }).AddTo(disposables);

            playerStateData.unlimitedLifeRemainingTime.Subscribe(obj =>
            {
                if (isInited)
                {
                    playerDataManager.SavePlayerUnlimitedLifeRemainingTime();
                }
            }).AddTo(disposables);

            playerStateData.unlimitedLifeLastUpdate.Subscribe(obj =>
            {
                if (isInited)
                {
                    playerDataManager.SavePlayerUnlimitedLifeLastUpdate();
                }
            }).AddTo(disposables);

            // Gated on the value rather than on isInited, so a true value is saved even during the
            // replay in Initialize, and a change to false is not saved here.
            playerStateData.isEverSignOutGoogleServices.Subscribe(obj =>
            {
                if (playerStateData.isEverSignOutGoogleServices.Value)
                {
                    playerDataManager.SaveSignOutGoogleServiceValue();
                }
            }).AddTo(disposables);

            // Same rule as above: only a true isFirstTime is saved, at any time including startup.
            playerStateData.isFirstTime.Subscribe(obj =>
            {
                if (playerStateData.isFirstTime.Value)
                {
                    playerDataManager.SaveIsFirstTime();
                }
            }).AddTo(disposables);

            playerStateData.lastPlayOnAds.Subscribe(obj =>
            {
                if (isInited)
                {
                    playerDataManager.SaveLastPlayOnAds();
                }
            }).AddTo(disposables);

            playerStateData.playerWinStreakCount.Subscribe(obj =>
            {
                if (isInited)
                {
                    playerDataManager.SavePlayerWinStreakCount();
                }
            }).AddTo(disposables);

            playerStateData.playerWinStreakResetableCount.Subscribe(obj =>
            {
                if (isInited)
                {
                    playerDataManager.SavePlayerWinStreakResetableCount();
                }
            }).AddTo(disposables);

            playerStateData.playerWinStreakLastEventId.Subscribe(obj =>
            {
                if (isInited)
                {
                    playerDataManager.SavePlayerWinStreakLastEventId();
                }
            }).AddTo(disposables);

            playerStateData.playerGownWinLevelCount.Subscribe(obj =>
            {
                if (isInited)
                {
                    playerDataManager.SavePlayerGownWinLevelCount();
                }
            }).AddTo(disposables);

            playerStateData.playerGownWinLevelLastEventId.Subscribe(obj =>
            {
                if (isInited)
                {
                    playerDataManager.SavePlayerGownWinLevelLastEventId();
                }
            }).AddTo(disposables);

            playerStateData.playerGownWinLevelLastClearedEventId.Subscribe(obj =>
            {
                if (isInited)
                {
                    playerDataManager.SavePlayerGownWinLevelLastClearedEventId();
                }
            }).AddTo(disposables);

            playerStateData.lastLoadoutAds.Subscribe(obj =>
            {
                if (isInited)
                {
                    playerDataManager.SaveLastLoadoutAds();
                }
            }).AddTo(disposables);

            playerStateData.playerLoseStreakCount.Subscribe(obj =>
            {
                if (isInited)
                {
                    playerDataManager.SavePlayerLoseStreakCount();
                }
            }).AddTo(disposables);

            playerStateData.currentAreaProgress.Subscribe(obj =>
            {
                if (isInited)
                {
                    playerDataManager.SavePlayerAreaProgressData();
                }
            }).AddTo(disposables);
        }

        /// <summary>
        /// Saves the claim locally only, with no cloud upload.
        /// </summary>
        private void HandleClaimDailyReward()
        {
            playerDataManager.SavePlayerClaimReward();
        }

        /// <summary>
        /// For each booster type, a change to either the player-owned or the system-owned property
        /// saves both sources, so the two stored counts are written together. For example, a change
        /// to systemShovel writes SHOVEL for PLAYER and then for SYSTEM.
        /// </summary>
        private void InitPlayerBoosterDataEvent()
        {
            playerBoosterData.shovel.Subscribe(obj =>
            {
                if (isInited)
                {
                    playerDataManager.SavePlayerBoosterData(Dreamscapes.BoosterType.SHOVEL, PlayerBoosterSource.PLAYER);
                    playerDataManager.SavePlayerBoosterData(Dreamscapes.BoosterType.SHOVEL, PlayerBoosterSource.SYSTEM);
                }
            }).AddTo(disposables);

            playerBoosterData.systemShovel.Subscribe(obj =>
            {
                if (isInited)
                {
                    playerDataManager.SavePlayerBoosterData(Dreamscapes.BoosterType.SHOVEL, PlayerBoosterSource.PLAYER);
                    playerDataManager.SavePlayerBoosterData(Dreamscapes.BoosterType.SHOVEL, PlayerBoosterSource.SYSTEM);
                }
            }).AddTo(disposables);

            playerBoosterData.shovelStripe.Subscribe(obj =>
            {
                if (isInited)
                {
                    playerDataManager.SavePlayerBoosterData(Dreamscapes.BoosterType.SHOVEL_STRIPE, PlayerBoosterSource.PLAYER);
                    playerDataManager.SavePlayerBoosterData(Dreamscapes.BoosterType.SHOVEL_STRIPE, PlayerBoosterSource.SYSTEM);
                }
            }).AddTo(disposables);

            playerBoosterData.systemShovelStripe.Subscribe(obj =>
            {
                if (isInited)
                {
                    playerDataManager.SavePlayerBoosterData(Dreamscapes.BoosterType.SHOVEL_STRIPE, PlayerBoosterSource.PLAYER);
                    playerDataManager.SavePlayerBoosterData(Dreamscapes.BoosterType.SHOVEL_STRIPE, PlayerBoosterSource.SYSTEM);
                }
            }).AddTo(disposables);

            playerBoosterData.shovelArea.Subscribe(obj =>
            {
                if (isInited)
                {
                    playerDataManager.SavePlayerBoosterData(Dreamscapes.BoosterType.SHOVEL_AREA, PlayerBoosterSource.PLAYER);
                    playerDataManager.SavePlayerBoosterData(Dreamscapes.BoosterType.SHOVEL_AREA, PlayerBoosterSource.SYSTEM);
                }
            }).AddTo(disposables);

            playerBoosterData.systemShovelArea.Subscribe(obj =>
            {
                if (isInited)
                {
                    playerDataManager.SavePlayerBoosterData(Dreamscapes.BoosterType.SHOVEL_AREA, PlayerBoosterSource.PLAYER);
                    playerDataManager.SavePlayerBoosterData(Dreamscapes.BoosterType.SHOVEL_AREA, PlayerBoosterSource.SYSTEM);
                }
            }).AddTo(disposables);

            playerBoosterData.boosterStripeArea.Subscribe(obj =>
            {
                if (isInited)
                {
                    playerDataManager.SavePlayerBoosterData(Dreamscapes.BoosterType.STRIPE_AREA, PlayerBoosterSource.PLAYER);
                    playerDataManager.SavePlayerBoosterData(Dreamscapes.BoosterType.STRIPE_AREA, PlayerBoosterSource.SYSTEM);
                }
            }).AddTo(disposables);

            playerBoosterData.systemBoosterStripeArea.Subscribe(obj =>
            {
                if (isInited)
                {
                    playerDataManager.SavePlayerBoosterData(Dreamscapes.BoosterType.STRIPE_AREA, PlayerBoosterSource.PLAYER);
                    playerDataManager.SavePlayerBoosterData(Dreamscapes.BoosterType.STRIPE_AREA, PlayerBoosterSource.SYSTEM);
                }
            }).AddTo(disposables);

            playerBoosterData.boosterRainbow.Subscribe(obj =>
            {
                if (isInited)
                {
                    playerDataManager.SavePlayerBoosterData(Dreamscapes.BoosterType.RAINBOW, PlayerBoosterSource.PLAYER);
                    playerDataManager.SavePlayerBoosterData(Dreamscapes.BoosterType.RAINBOW, PlayerBoosterSource.SYSTEM);
                }
            }).AddTo(disposables);

            playerBoosterData.systemBoosterRainbow.Subscribe(obj =>
            {
                if (isInited)
                {
                    playerDataManager.SavePlayerBoosterData(Dreamscapes.BoosterType.RAINBOW, PlayerBoosterSource.PLAYER);
                    playerDataManager.SavePlayerBoosterData(Dreamscapes.BoosterType.RAINBOW, PlayerBoosterSource.SYSTEM);
                }
            }).AddTo(disposables);

            playerBoosterData.boosterDoubleFlying.Subscribe(obj =>
            {
                if (isInited)
                {
                    playerDataManager.SavePlayerBoosterData(Dreamscapes.BoosterType.DOUBLE_FLYING, PlayerBoosterSource.PLAYER);
                    playerDataManager.SavePlayerBoosterData(Dreamscapes.BoosterType.DOUBLE_FLYING, PlayerBoosterSource.SYSTEM);
                }
            }).AddTo(disposables);

            playerBoosterData.systemBoosterDoubleFlying.Subscribe(obj =>
            {
                if (isInited)
                {
                    playerDataManager.SavePlayerBoosterData(Dreamscapes.BoosterType.DOUBLE_FLYING, PlayerBoosterSource.PLAYER);
                    playerDataManager.SavePlayerBoosterData(Dreamscapes.BoosterType.DOUBLE_FLYING, PlayerBoosterSource.SYSTEM);
                }
            }).AddTo(disposables);
        }

        /// <summary>
        /// Both quest watches save the whole quest data plus the matching unseen list.
        /// </summary>
        private void InitPlayerQuestDataEvent()
        {
            playerQuestData.unseenFinishQuest.Subscribe(obj =>
            {
                if (isInited)
                {
                    playerDataManager.SavePlayerQuestData();
                    playerDataManager.SaveUnseenFinishQuest();
                }
            }).AddTo(disposables);

            // ObserveCountChanged(true) also emits the current count on subscribe, and that first
            // call comes before isInited is set, so it saves nothing. Later adds or removes that
            // change the count do save; replacing an element leaves the count unchanged and is not
            // caught.
            playerQuestData.unseenNewQuest.ObserveCountChanged(true).Subscribe(obj =>
            {
                if (isInited)
                {
                    playerDataManager.SavePlayerQuestData();
                    playerDataManager.SaveUnseenNewQuestData();
                }
            }).AddTo(disposables);
        }

        /// <summary>
        /// Music and sound-effect toggles each save only their own setting.
        /// </summary>
        private void InitPlayerAudioDataEvent()
        {
            playerAudioSettingData.isMusicOn.Subscribe(obj =>
            {
                if (isInited)
                {
                    playerDataManager.SavePlayerBGMData();
                }
            }).AddTo(disposables);

            playerAudioSettingData.isSfxOn.Subscribe(obj =>
            {
                if (isInited)
                {
                    playerDataManager.SavePlayerSFXData();
                }
            }).AddTo(disposables);
        }

        /// <summary>
        /// Session count and last win-streak id are saved separately, each only after Initialize.
        /// </summary>
        private void InitPlayerAnalyticsDataEvent()
        {
            playerAnalyticsData.sessionCount.Subscribe(obj =>
            {
                if (isInited)
                {
                    playerDataManager.SaveSessionCountData();
                }
            }).AddTo(disposables);

            playerAnalyticsData.lastWinStreakId.Subscribe(obj =>
            {
                if (isInited)
                {
                    playerDataManager.SaveLastWinStreakId();
                }
            }).AddTo(disposables);
        }
        /// <summary>
        /// The ObscuredBool value is not read; any change after Initialize saves the rate-us state.
        /// </summary>
        private void InitPlayerSaveMetaDataEvent() {
            playerSaveMetaData.everRateus.Subscribe(delegate (ObscuredBool b)
            {
                if (this.isInited)
                {
                    this.playerDataManager.SaveEverRateUsData();
                }
            }).AddTo(this.disposables);
        }
        /// <summary>
        /// Uploads after every end of a match-three play, whatever the source; only a WIN also
        /// posts the current level to the leaderboard.
        /// </summary>
        private void HandleEndMatchThree(MatchThreeSignal.EndPlaySignal.EndPlaySource obj)
        {
            SaveToCloud();

            if (obj == MatchThreeSignal.EndPlaySignal.EndPlaySource.WIN)
            {
                SaveLastClearedLevel();
            }
        }

        private void InitPlayerTutorialDataEvent()
        {
            // Called without true, so nothing is emitted on subscribe; only adding or removing
            // tutorial keys triggers a save.
            playerTutorialData.tutorialDoneKeys.ObserveCountChanged().Subscribe(count =>
            {
                if (isInited)
                {
                    playerDataManager.SavePlayerTutorialData();
                }
            }).AddTo(disposables);
        }

        private void InitPlayerIapDataEvent()
        {
            // Saves the IAP type on each change after Initialize.
            playerIapData.playerIAPType.Subscribe(obj =>
            {
                if (isInited)
                {
                    playerDataManager.SavePlayerIAPType();
                }
            }).AddTo(disposables);
        }

        /// <summary>
        /// Periodic challenge changes arrive as signals, not reactive properties, so these are
        /// listeners that Dispose removes one by one rather than entries in disposables.
        /// </summary>
        private void InitPlayerPeriodicChallengeDataEvent()
        {
            lifeChangedSignal.Listen(HandleLifeChanged);
            levelChangedSignal.Listen(HandleLevelChanged);
        }

        /// <summary>
        /// Shared by scene loads and app pause; it does nothing before Initialize finishes, so an
        /// early scene load writes no save.
        /// </summary>
        private void SavePlayerData()
        {
            if (isInited)
            {
                playerDataManager.SavePlayerData();
            }
        }

        private void OnSceneLoaded(Scene scene, LoadSceneMode loadSceneMode)
        {
            // Loading scenes are skipped, so the full save runs only once a real scene has loaded.
            if (SceneLoaderWrapper.IsLoadingScene(scene.name))
            {
                return;
            }
            SavePlayerData();
        }

        /// <summary>
        /// After a purchase, saves state, IAP, analytics and every booster through the overload
        /// without arguments, then uploads.
        /// </summary>
        private void HandleIAPSuccessSignal(IAPPrizeData iapPrizeData)
        {
            playerDataManager.SavePlayerStateData();
            playerDataManager.SavePlayerIAPData();
            playerDataManager.SavePlayerBoosterData();
            playerDataManager.SavePlayerAnalyticsData();

            SaveToCloud();
        }

        /// <summary>
        /// A new quest saves the active quest list and the unseen-new list.
        /// </summary>
        private void HandleOnQuestAdded(string questId, Quest quest)
        {
            playerDataManager.SaveActiveQuestData();
            playerDataManager.SaveUnseenNewQuestData();
        }

        /// <summary>
        /// Removing a quest saves stars along with the quest data.
        /// </summary>
        private void HandleOnQuestRemoved(string questId)
        {
            playerDataManager.SavePlayerStarData();
            playerDataManager.SavePlayerQuestData();
        }
        
        /// <summary>
        /// Runs on both pause and resume, since isPause is not checked.
        /// </summary>
        private void HandleApplicationPauseSignal(bool isPause) {
            SavePlayerData();
        }

        /// <summary>
        /// Uploads, under the fixed key "CloudSave", the JSON returned by LoadLocalPlayerDataJSON.
        /// The result is only logged, and only in debug builds; nothing is retried and no state
        /// changes on failure.
        /// </summary>
        private void SaveToCloud()
        {
            cloudSaveService.SaveToCloud(
                "CloudSave",
                playerDataManager.LoadLocalPlayerDataJSON(),
                delegate (ICloudSaveResult<string> result)
                {
                    if (result.IsSuccess)
                    {
                        if (Debug.isDebugBuild)
                        {
                            Debug.Log("Save To Cloud Done");
                        }
                    }
                    else
                    {
                        if (Debug.isDebugBuild)
                        {
                            Debug.Log("Save To Cloud Error : " + result.ErrorMessage);
                        }
                    }
                });
        }

        /// <summary>
        /// Posts playerStateData.level.Value as read at the time of the win. The subscription to
        /// SaveScore is not added to disposables, so Dispose does not end it. Success and error are
        /// logged in every build.
        /// </summary>
        private void SaveLastClearedLevel()
        {
            socialService.SaveScore(playerStateData.level.Value).Subscribe(
            res =>
            {
                Debug.Log("Successfully saved player level to leaderboard");
            },
            err =>
            {
                Debug.LogError("Error saving data to leaderboard " + err);
            });
        }

        /// <summary>
        /// A life change saves the challenge data plus the same three watch-ads values that
        /// HandleOnIncentAdsFinished saves.
        /// </summary>
        private void HandleLifeChanged(string lifeId)
        {
            SavePlayerPeriodicChallengeData();
            playerDataManager.SaveValidWatchAdsTime();
            playerDataManager.SaveWatchRewardAdsTryCount();
            playerDataManager.SaveWatchRewardAdsLastChanged();
        }

        /// <summary>
        /// A level change saves only the periodic challenge data.
        /// </summary>
        private void HandleLevelChanged(string levelId)
        {
            SavePlayerPeriodicChallengeData();
        }

        /// <summary>
        /// Both periodic challenge handlers go through this one save.
        /// </summary>
        private void SavePlayerPeriodicChallengeData()
        {
            playerDataManager.SavePlayerPeriodicChallengeData();
        }

        /// <summary>
        /// After an incentivized ad, saves the three watch-ads values locally, with no cloud
        /// upload.
        /// </summary>
        private void HandleOnIncentAdsFinished(int val)
        {
            playerDataManager.SaveValidWatchAdsTime();
            playerDataManager.SaveWatchRewardAdsTryCount();
            playerDataManager.SaveWatchRewardAdsLastChanged();
        }

        /// <summary>
        /// Saves locally everything a finished quest can change; unlike HandleChangeDecoration, no
        /// cloud upload follows.
        /// </summary>
        private void HandleOnQuestFinished()
        {
            playerDataManager.SavePlayerQuestData();
            playerDataManager.SavePlayerCoinData();
            playerDataManager.SavePlayerDecorationData();
            playerDataManager.SavePlayerStarData();
            playerDataManager.SavePlayerAreaProgressData();
        }
    }
}
