/*
 * Zenject installer asset that registers the game's global services, each as a single shared
 * instance. InstallBindings first binds the save queue, then calls InstallGlobalData, which binds
 * game settings, player data, bookkeeping data and mutators. Next it binds the level, environment
 * and announcement services and runs sub-installers for cloud save, daily rewards, social and
 * daily deals, with cloud data migration last. The Install helpers are public static methods that
 * take the container as a parameter, so they can fill any DiContainer. BindInterfacesAndSelfTo
 * makes each type resolvable both by its own type and by every interface it implements.
 */
using Fentaza.Dreamscapes;
using Zenject;
using UnityEngine;

/// <summary>
/// Adds an entry under Installers in Unity's asset create menu, so this installer can be created as
/// an asset with the default name GlobalDataInstaller.
/// </summary>
[CreateAssetMenu(fileName = "GlobalDataInstaller", menuName = "Installers/GlobalDataInstaller")]
public class GlobalDataInstaller : ScriptableObjectInstaller<GlobalDataInstaller>
{
    public override void InstallBindings()
    {
        // AsSingle gives one instance per container, shared by every class that injects it. The
        // same holds for every binding in this file.
        Container.BindInterfacesAndSelfTo<PlayerDataSaveQueueManager>().AsSingle();

        InstallGlobalData(Container);

        {
            // The bare braces around these bindings only group them. They declare no locals, so
            // the block changes nothing about what gets bound.
            Container.BindInterfacesAndSelfTo<PlayerDataEventListener>().AsSingle();

            Container.BindInterfacesAndSelfTo<LevelConfigManager>().AsSingle();

            Container.BindInterfacesAndSelfTo<LevelDataLoader>().AsSingle();

            Container.BindInterfacesAndSelfTo<LevelGoalModelLoader>().AsSingle();

            Container.BindInterfacesAndSelfTo<PlayerLevelProgressSystem>().AsSingle();

            Container.BindInterfacesAndSelfTo<AppEnvironmentData>().AsSingle();

            Container.BindInterfacesAndSelfTo<AnnouncementDateData>().AsSingle();

            // Each static Install call adds that sub-installer's bindings into this same
            // container.
            CloudSaveInstaller.Install(Container);

            DailyRewardSystemInstaller.Install(Container);

            SocialSystemInstaller.Install(Container);

            DailyDealSystemInstaller.Install(Container);
        }

        // Runs after every other binding in this method.
        CloudDataMigrationInstaller.Install(Container);
    }

    public static void InstallGlobalData(DiContainer Container)
    {
        InstallGameSetting(Container);

        InstallPlayerData(Container);

        InstallBookKeepingData(Container);

        InstallMutator(Container);
    }

    public static void InstallGameSetting(DiContainer Container)
    {
        Container.BindInterfacesAndSelfTo<GameEconomyConfig>().AsSingle();

        Container.BindInterfacesAndSelfTo<GameAnalyticsConfig>().AsSingle();

        // GameSettingManager injects GameEconomyConfig and GameAnalyticsConfig, both bound just
        // above. Because of BindInterfacesAndSelfTo, it is also registered as IInitializable.
        Container.BindInterfacesAndSelfTo<GameSettingManager>().AsSingle();

        MultiplierSystemInstaller.Install(Container);

        Container.BindInterfacesAndSelfTo<GameConfigGetter>().AsSingle();

        Container.BindInterfacesAndSelfTo<RewardClaimerSystem>().AsSingle();

        Container.BindInterfacesAndSelfTo<RewardAmountClaimer>().AsSingle();

        PeriodicChallengeGlobalInstaller.Install(Container);
    }

    public static void InstallPlayerData(DiContainer Container)
    {
        Container.BindInterfacesAndSelfTo<PlayerStateData>().AsSingle();

        Container.BindInterfacesAndSelfTo<PlayerBoosterData>().AsSingle();

        Container.BindInterfacesAndSelfTo<PlayerQuestData>().AsSingle();

        Container.BindInterfacesAndSelfTo<PlayerDecorationData>().AsSingle();

        Container.BindInterfacesAndSelfTo<PlayerTutorialData>().AsSingle();

        Container.BindInterfacesAndSelfTo<PlayerAudioSettingData>().AsSingle();

        Container.BindInterfacesAndSelfTo<PlayerAnalyticsData>().AsSingle();

        Container.BindInterfacesAndSelfTo<PlayerIAPData>().AsSingle();

        Container.BindInterfacesAndSelfTo<PlayerSaveMetaData>().AsSingle();

        Container.BindInterfacesAndSelfTo<PlayerPeriodicChallengeDataContainer>().AsSingle();

        Container.BindInterfacesAndSelfTo<PlayerDataManager>().AsSingle();
    }

    public static void InstallBookKeepingData(DiContainer Container)
    {
        Container.BindInterfacesAndSelfTo<BookKeepingDecorationData>().AsSingle();

        Container.BindInterfacesAndSelfTo<BookKeepingDialogueData>().AsSingle();

        Container.BindInterfacesAndSelfTo<BookKeepingQuestData>().AsSingle();

        Container.BindInterfacesAndSelfTo<BookKeepingPlayerData>().AsSingle();

        Container.BindInterfacesAndSelfTo<BookKeepingMatchThreeData>().AsSingle();

        Container.BindInterfacesAndSelfTo<BookKeepingMatchThreeAnalyticsData>().AsSingle();

        Container.BindInterfacesAndSelfTo<BookKeepingMatchThreeLoadData>().AsSingle();

        Container.BindInterfacesAndSelfTo<BookKeepingTutorialData>().AsSingle();

        Container.BindInterfacesAndSelfTo<BookKeepingAdsData>().AsSingle();

        // As a single instance, the bundle id and source set through BookKeepingIAPData's setters
        // are visible to every class that injects it.
        Container.BindInterfacesAndSelfTo<BookKeepingIAPData>().AsSingle();

        Container.BindInterfacesAndSelfTo<BookKeepingAnalyticsData>().AsSingle();

        Container.BindInterfacesAndSelfTo<BookKeepingMiscData>().AsSingle();

        Container.BindInterfacesAndSelfTo<BookKeepingLoadData>().AsSingle();

        Container.BindInterfacesAndSelfTo<BookKeepingRewardData>().AsSingle();

        Container.BindInterfacesAndSelfTo<BookKeepingUiData>().AsSingle();
    }

    /// <summary>
    /// InstallPlayerData binds eleven player data types. This method binds a same-named Mutator for
    /// ten of them, all except PlayerDataManager.
    /// </summary>
    public static void InstallMutator(DiContainer Container)
    {
        Container.BindInterfacesAndSelfTo<PlayerStateDataMutator>().AsSingle();

        Container.BindInterfacesAndSelfTo<PlayerBoosterDataMutator>().AsSingle();

        Container.BindInterfacesAndSelfTo<PlayerQuestDataMutator>().AsSingle();

        Container.BindInterfacesAndSelfTo<PlayerDecorationDataMutator>().AsSingle();

        Container.BindInterfacesAndSelfTo<PlayerTutorialDataMutator>().AsSingle();

        Container.BindInterfacesAndSelfTo<PlayerAudioSettingDataMutator>().AsSingle();

        Container.BindInterfacesAndSelfTo<PlayerAnalyticsDataMutator>().AsSingle();

        Container.BindInterfacesAndSelfTo<PlayerIAPDataMutator>().AsSingle();

        Container.BindInterfacesAndSelfTo<PlayerSaveMetaDataMutator>().AsSingle();

        Container.BindInterfacesAndSelfTo<PlayerPeriodicChallengeDataMutator>().AsSingle();
    }
}
