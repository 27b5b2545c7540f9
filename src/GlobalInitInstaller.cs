/*
 * Builds the global Zenject container: core services are bound as single shared instances,
 * reachable by concrete type and by each interface they implement, further installers add their
 * own bindings into the same container, and InstallGlobalSignals declares the app-wide signals.
 * Because of BindInterfacesAndSelfTo, Zenject also runs the lifecycle interfaces of these classes,
 * such as IInitializable, which is how AdsLifeSystem registers its ad models at startup.
 */
using Zenject;
using Fentaza.Dreamscapes;
using static Fentaza.Dreamscapes.GlobalSignal;

public class GlobalInitInstaller : MonoInstaller<GlobalInitInstaller>
{
    public override void InstallBindings()
    {
        //Base Initialization
        Container.BindInterfacesAndSelfTo<GameIniator>().AsSingle();
        // AdsLifeSystem injects LifeSystem, so both are bound in this container.
        Container.BindInterfacesAndSelfTo<Fentaza.Dreamscapes.LifeSystem>().AsSingle();
        Container.BindInterfacesAndSelfTo<Fentaza.Dreamscapes.AdsLifeSystem>().AsSingle();

        // Runs AssetLoaderInstaller against this same container, so its loader and downloader
        // become global singletons too.
        Container.Install<AssetLoaderInstaller>();
        // Passes this container explicitly because InstallGlobalSignals is static.
        InstallGlobalSignals(Container);

        Container.BindInterfacesAndSelfTo<IAPService>().AsSingle();
        Container.BindInterfacesAndSelfTo<IAPPrizeClaimer>().AsSingle();
        Container.BindInterfacesAndSelfTo<Fentaza.Economy.PFEconomyService>().AsSingle();
        Container.BindInterfacesAndSelfTo<LocalNotificationService>().AsSingle();
        Container.BindInterfacesAndSelfTo<SegmentedOfferStore>().AsSingle();
        Container.BindInterfacesAndSelfTo<Fentaza.Dreamscapes.UI.SegmentedOfferSystem>().AsSingle();
        // Like the other Install calls here, this adds its bindings straight into this container.
        Container.Install<AnnouncementInstaller>();

        Container.Install<LocalizationInstaller>();
        Container.Install<GlobalWinStreakInstaller>();
        Container.Install<GlobalWinLevelRewardInstaller>();
    }

    /// <summary>
    /// Static and taking the container as a parameter, so the same signal set can be declared on
    /// any DiContainer, not only the one this installer fills.
    /// </summary>
    public static void InstallGlobalSignals(DiContainer Container)
    {
        // Each signal type must be declared in a container before it can be injected and fired
        // there; the blank lines below only group related signals.
        Container.DeclareSignal<CoinGetSignal>();
        Container.DeclareSignal<CoinUseSignal>();

        Container.DeclareSignal<BoosterGetSignal>();
        Container.DeclareSignal<BoosterBoughtSignal>();
        Container.DeclareSignal<InGameBoosterBoughtSignal>();
        Container.DeclareSignal<InGameBoosterUsedSignal>();
        Container.DeclareSignal<InGameBoosterActivatedSignal>();

        Container.DeclareSignal<TutorialStartSignal>();
        Container.DeclareSignal<TutorialFinishedSignal>();

        Container.DeclareSignal<IncentAdsShowSignal>();
        Container.DeclareSignal<ForceAdsShowSignal>();

        Container.DeclareSignal<QuestFinishedSignal>();
        Container.DeclareSignal<QuestFinishedPendingSignal>();

        Container.DeclareSignal<IntroCutsceneBeginSignal>();
        Container.DeclareSignal<IntroCutsceneFinishedSignal>();

        Container.DeclareSignal<RefillLiveSignal>();

        Container.DeclareSignal<IAPWindowOpenedSignal>();
        Container.DeclareSignal<IAPOfferSignal>();
        Container.DeclareSignal<EncounterIAPSignal>();
        // IAPSuccessSignal is defined in SignalHelper and carries IAPPrizeData.
        Container.DeclareSignal<IAPSuccessSignal>();

        Container.DeclareSignal<ClickLogSignal>();

        // Application lifecycle signals, declared here so any global or scene object can subscribe
        // to them.
        Container.DeclareSignal<OnApplicationFocusSignal>();
        Container.DeclareSignal<OnApplicationPauseSignal>();
        Container.DeclareSignal<OnApplicationQuitSignal>();

        Container.DeclareSignal<GetRewardSignal>();
        Container.DeclareSignal<ClaimAnnouncementRewardSignal>();
        Container.DeclareSignal<AnnouncementStartSignal>();
        Container.DeclareSignal<AnnouncementClickedSignal>();

        Container.DeclareSignal<PlayerPlayMatchThreeSignal>();

        // signals for waiting for core game system done before opening UIs
        Container.DeclareSignal<InitialLoadingStartSignal>();
        Container.DeclareSignal<InitialLoadingFinishSignal>();
        Container.DeclareSignal<SplashPlayButtonClickedSignal>();
        Container.DeclareSignal<FirstDialogueStartSignal>();
        Container.DeclareSignal<LevelCheckStartSignal>();
        Container.DeclareSignal<LevelCheckResultSignal>();
        Container.DeclareSignal<LevelUpdateResultSignal>();
        Container.DeclareSignal<LevelUpdateRetrySignal>();
        Container.DeclareSignal<LevelUpdateConditionSignal>();
        Container.DeclareSignal<ConfigCheckResultSignal>();

        Container.DeclareSignal<MaxLevelReachedSignal>();

        Container.DeclareSignal<PlayOnRewardedAdsOfferedSignal>();

        // Save and load signals report failure, progress, completion and corrupt data separately.
        Container.DeclareSignal<SaveLoadFailSignal>();
        Container.DeclareSignal<SaveLoadProgressSignal>();
        Container.DeclareSignal<SaveLoadFinishSignal>();
        Container.DeclareSignal<SaveDataCorruptSignal>();

        Container.DeclareSignal<LoginFacebookSignal>();

        // Nested signal classes are named through their outer class, since only GlobalSignal is
        // imported statically.
        Container.DeclareSignal<PeriodicChallengeSignal.LifeChangedSignal>();
        Container.DeclareSignal<PeriodicChallengeSignal.LevelChangedSignal>();
        Container.DeclareSignal<PeriodicChallengeSignal.PeriodicChallengeClaimRewardSignal>();
        Container.DeclareSignal<PeriodicChallengeSignal.PeriodicChallengeFinishedSignal>();
        Container.DeclareSignal<PeriodicChallengeSignal.PeriodicLevelCheckSignal>();
        Container.DeclareSignal<PeriodicChallengeSignal.PeriodicLevelCheckResultSignal>();
        Container.DeclareSignal<PeriodicChallengeSignal.PeriodicLevelUpdateConditionSignal>();

        // Only ChangeDecorationSignal from EnvironmentSignal is declared here; the other
        // decoration signals are not declared by this method.
        Container.DeclareSignal<EnvironmentSignal.ChangeDecorationSignal>();

        Container.DeclareSignal<MatchThreeSignal.EndPlaySignal>();

        Container.DeclareSignal<BoosterRewardedAdsSelectedSignal>();
        Container.DeclareSignal<BoosterRewardedAdsWatchSuccessfulSignal>();

        Container.DeclareSignal<ClaimDailyRewardSignal>();

        Container.DeclareSignal<PurchaseDailyDealSignal>();

        Container.DeclareSignal<SendSocialEventSignal>();
        Container.DeclareSignal<ReceiveSocialEventSignal>();

        Container.DeclareSignal<ClaimLifeSignal>();
    }
}
