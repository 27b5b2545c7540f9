/*
 * Wraps the LabCaveMediation SDK in observables for interstitial and rewarded video ads.
 * Initialize registers this object as the SDK delegate; each show stream checks readiness, stores
 * callbacks in fields and asks the SDK to show, and the delegate methods OnShow, OnReward, OnClose
 * and OnError later invoke whichever callbacks are stored. Because the callbacks live in shared
 * fields, only the most recent stream of each kind gets SDK events, and each stream clears its
 * fields when it ends. IsAdsPlaying and IsAdsOpened report the state of the ad in progress.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Zenject;
using UniRx;

namespace Fentaza.Dreamscapes
{
    public class AdsService : IAdsService, LabCaveMediationDelegate, IInitializable
    {
        /// <summary>
        /// Passed to the SDK in InitAds; being public and static, it must be set before Initialize
        /// runs to have any effect.
        /// </summary>
        public static string appKey = "YOUR_LABCAVE_APP_KEY";
        /// <summary>
        /// These callbacks are set by the show streams and invoked by the delegate methods; the
        /// streams set them back to null when they end.
        /// </summary>
        private Action onRewardedVideoOpened;
        private Action onRewardedVideoClosed;
        private Action onRewardedVideoFailed;
        private Action onRewardedVideoSuccess;

        private Action onInterstitialClosed;
        private Action onInterstitialFailed;
        /// <summary>
        /// ShowAds compares against this id: this exact string gives an interstitial, and any other
        /// string, rewardedAdsId included, gives a rewarded video.
        /// </summary>
        private string defaultAdsId = "video";
        private string rewardedAdsId = "rewardedVideo";

        [Inject]
        private GameConfigGetter gameConfigGetter;

        /// <summary>
        /// Signal is Ads are playing media such as video
        /// </summary>
        public bool IsAdsPlaying { get; private set; }
        /// <summary>
        /// Set is ads opened successfully, but may next result are still false
        /// </summary>
        public bool IsAdsOpened { get; private set; }

        /// <summary>
        /// Zenject calls this at startup; InitAds registers this instance as the SDK delegate so
        /// the callback methods below receive events.
        /// </summary>
        public void Initialize()
        {
            InstantiateAdsHandlers();
            InitAds();
        }

        public bool InitAds()
        {
            LabCaveMediation.InitWithAppId(appKey, this);
            LabCaveMediation.SetLogging(true);
            return true;
        }

        private void InstantiateAdsHandlers()
        {
        }

        public IObservable<AdsResult> ShowAds(string adsId)
        {
            if (adsId == defaultAdsId)
            {
                return ShowInterstitialAdsStream();
            }
            return ShowRewardVideoAdsStream();
        }

        /// <summary>
        /// Emits one AdsResult and completes, or errors on failure or timeout. Example: OnReward
        /// then OnClose gives FINISHED; OnClose without OnReward gives SKIPPED; a video that is not
        /// ready gives NOT_READY at once. The timeout is the config duration cut to whole seconds.
        /// </summary>
        private IObservable<AdsResult> ShowRewardVideoAdsStream()
        {
            return Observable.Create<AdsResult>(obs =>
            {
                // Observable.Create runs this per subscription, so each subscriber triggers its
                // own show and gets its own result object shared by the callbacks below.
                AdsResult adsResult = new AdsResult();
                adsResult.AdsShowResult = AdsShowResult.NONE;
                if (LabCaveMediation.isRewardedVideoReady())
                {
                    IsAdsPlaying = true;
                    IsAdsOpened = false;
                    onRewardedVideoOpened = () =>
                    {
                        IsAdsOpened = true;
                    };

                    onRewardedVideoFailed = () =>
                    {
                        if (!adsResult.IsResultShown)
                        {
                            adsResult.AdsShowResult = AdsShowResult.FAILED;
                        }
                        UnityEngine.Debug.LogError("Rewarded video failed");
                        IsAdsPlaying = false;
                        // A failure ends the stream with an error instead of a value, so
                        // subscribers receive no AdsResult in this case.
                        obs.OnError(new Exception());
                    };
                    onRewardedVideoClosed = () =>
                    {
                        if (!adsResult.IsResultShown)
                        {
                            adsResult.AdsShowResult = AdsShowResult.SKIPPED;
                        }

                        // unity ads delay
                        IsAdsPlaying = false;
                        // The result is held back one second after close, and the stream completes
                        // only after that.
                        var delayObservable = Observable.Create<Unit>(obs2 =>
                        {
                            obs2.OnNext(Unit.Default);
                            obs2.OnCompleted();
                            return Disposable.Empty;
                        }).Delay(TimeSpan.FromSeconds(1));
                        delayObservable.Subscribe(unit =>
                        {
                            obs.OnNext(adsResult);
                            obs.OnCompleted();
                        });
                    };
                    onRewardedVideoSuccess = () =>
                    {
                        adsResult.AdsShowResult = AdsShowResult.FINISHED;
                    };
                    // Shown with an empty zone id; the outcome arrives later through the delegate
                    // callbacks, not from this call.
                    LabCaveMediation.ShowVideoRewardedWithZone(string.Empty);
                }
                else
                {
                    adsResult.AdsShowResult = AdsShowResult.NOT_READY;
                    UnityEngine.Debug.LogError("Reward Video Ads Not Ready");
                    obs.OnNext(adsResult);
                    obs.OnCompleted();
                }
                return Disposable.Empty;
            }).Timeout(TimeSpan.FromSeconds((int)gameConfigGetter.GameConfig_Misc_GetTimeOutOperationDuration().Value))
            .Finally(() =>
            {
                // A timeout ends the stream with no close callback, so the ad no longer counts as playing.
                IsAdsPlaying = false;
                // Clearing the callbacks stops late SDK events from a finished stream from
                // changing a result that was already delivered.
                onRewardedVideoClosed = null;
                onRewardedVideoFailed = null;
                onRewardedVideoOpened = null;
                onRewardedVideoSuccess = null;
            });
        }

        private IEnumerator TimeoutCoroutine(IObserver<Unit> obs)
        {
            while (!IsAdsOpened)
            {
                yield return null;
            }
            obs.OnNext(Unit.Default);
            obs.OnCompleted();
            yield return null;
        }

        /// <summary>
        /// Unlike the rewarded stream, a failure here emits a FAILED result and completes instead
        /// of erroring, and there is no timeout or delay.
        /// </summary>
        private IObservable<AdsResult> ShowInterstitialAdsStream()
        {
            return Observable.Create<AdsResult>(obs =>
            {
                AdsResult adsResult = new AdsResult();
                if (LabCaveMediation.isInterstitialReady())
                {
                    IsAdsPlaying = true;
                    onInterstitialFailed = () =>
                    {
                        adsResult.AdsShowResult = AdsShowResult.FAILED;
                        UnityEngine.Debug.LogError("Interstitial failed");
                        IsAdsPlaying = false;
                        obs.OnNext(adsResult);
                        obs.OnCompleted();
                    };
                    onInterstitialClosed = () =>
                    {
                        adsResult.AdsShowResult = AdsShowResult.FINISHED;
                        IsAdsPlaying = false;
                        obs.OnNext(adsResult);
                        obs.OnCompleted();
                    };
                    // OnError and OnClose send banner events to these same interstitial callbacks.
                    LabCaveMediation.ShowInterstitialWithZone(string.Empty);
                }
                else
                {
                    adsResult.AdsShowResult = AdsShowResult.NOT_READY;
                    UnityEngine.Debug.LogError("Interstitial ads not ready");
                    obs.OnNext(adsResult);
                    obs.OnCompleted();
                }
                return Disposable.Empty;
            }).Finally(() =>
            {
                onInterstitialClosed = null;
                onInterstitialFailed = null;
            });
        }

        public bool isInterstitialAdsReady()
        {
            return LabCaveMediation.isInterstitialReady();
        }

        public bool isRewardedAdsReady()
        {
            return LabCaveMediation.isRewardedVideoReady();
        }

        public IObservable<AdsResult> ShowInterstitialAds()
        {
            return ShowAds(defaultAdsId);
        }

        public IObservable<AdsResult> ShowRewardedAds()
        {
            return ShowAds(rewardedAdsId);
        }

        /// <summary>
        /// Only logs; load events change no state here.
        /// </summary>
        public void OnMediationLoaded(LabCaveMediation.AdTypes adType)
        {
            UnityEngine.Debug.Log("OnMediationLoaded: " + adType);
            switch (adType)
            {
                case LabCaveMediation.AdTypes.ADTYPE_BANNER:
                    break;
                case LabCaveMediation.AdTypes.ADTYPE_INTERSTITIAL:
                    break;
                case LabCaveMediation.AdTypes.ADTYPE_REWARD:
                    break;
            }
        }

        /// <summary>
        /// Banner and interstitial errors share the interstitial failure callback and reward errors
        /// use the rewarded one; other ad types are only logged.
        /// </summary>
        public void OnError(string description, LabCaveMediation.AdTypes adType, string zoneId)
        {
            UnityEngine.Debug.Log(zoneId + " OnError " + description + " " + adType);
            switch (adType)
            {
                case LabCaveMediation.AdTypes.ADTYPE_BANNER:
                case LabCaveMediation.AdTypes.ADTYPE_INTERSTITIAL:
                    ActionExtensions.SafeInvokeCallback(onInterstitialFailed);
                    break;
                case LabCaveMediation.AdTypes.ADTYPE_REWARD:
                    ActionExtensions.SafeInvokeCallback(onRewardedVideoFailed);
                    break;
            }
        }

        public void OnClick(LabCaveMediation.AdTypes adType, string provider, string zoneId)
        {
            UnityEngine.Debug.Log(zoneId + " OnClick");
        }

        /// <summary>
        /// Close is what completes a stream: a rewarded video emits after the delay, and an
        /// interstitial emits FINISHED at once.
        /// </summary>
        public void OnClose(LabCaveMediation.AdTypes adType, string provider, string zoneId)
        {
            UnityEngine.Debug.Log(zoneId + " OnClose");
            switch (adType)
            {
                case LabCaveMediation.AdTypes.ADTYPE_BANNER:
                case LabCaveMediation.AdTypes.ADTYPE_INTERSTITIAL:
                    ActionExtensions.SafeInvokeCallback(onInterstitialClosed);
                    break;
                case LabCaveMediation.AdTypes.ADTYPE_REWARD:
                    ActionExtensions.SafeInvokeCallback(onRewardedVideoClosed);
                    break;
            }
        }

        /// <summary>
        /// Only rewarded shows are tracked, by setting IsAdsOpened; other shows are just logged.
        /// </summary>
        public void OnShow(LabCaveMediation.AdTypes adType, string provider, string zoneId)
        {
            UnityEngine.Debug.Log(zoneId + " OnShow");
            switch(adType)
            {
                case LabCaveMediation.AdTypes.ADTYPE_REWARD:
                    ActionExtensions.SafeInvokeCallback(onRewardedVideoOpened);
                    break;
            }
        }

        /// <summary>
        /// Marks the rewarded result FINISHED; the value is delivered later, when OnClose fires.
        /// </summary>
        public void OnReward(LabCaveMediation.AdTypes adType, string provider, string zoneId)
        {
            UnityEngine.Debug.Log(zoneId + " onReward");
            switch(adType)
            {
                case LabCaveMediation.AdTypes.ADTYPE_REWARD:
                    ActionExtensions.SafeInvokeCallback(onRewardedVideoSuccess);
                    break;
            }
        }
    }
}
