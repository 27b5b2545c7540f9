/*
 * Reads the current level from the loadout data injected into the installer, gives its level data
 * to the board settings and starts the bookkeeping with its goals before anything is bound. It
 * then binds the scene-set components, three booster instances, one game rule chosen by the
 * level's time limit, the board systems as singletons, and finally declares the signals. Nothing
 * is resolved until InstallBindings returns, so the order of the binding lines matters only for
 * the level setup done at the top.
 */
using Zenject;
using Fentaza.Dreamscapes;

/// <summary>
/// Scene installer of the match-three scenes: binds the level chosen in the loadout (and starts
/// its goals), the board settings, the two object pools, the board model and systems, the turn, goal and pick handlers,
/// the bombs, the in-game boosters (the shovels; the stripe and area ones make the scene's bombs 0 and 1), the bonus
/// bomb spawner, the combo text and match glow, and declares the scene's signals.
/// </summary>
public class MatchThreeSceneInstaller : MonoInstaller<MatchThreeSceneInstaller>
{
    /// <summary>
    /// These are filled by injection before InstallBindings runs, so they must already be bound in
    /// a parent context.
    /// </summary>
    [Inject] private BookKeepingMatchThreeLoadData bookKeepingMatchThreeLoadData;
    [Inject] private BookKeepingMatchThreeData bookKeepingMatchThreeData;

    /// <summary>
    /// Set on the installer in the scene; each is handed to the container as it stands.
    /// </summary>
    public MatchThreeSetting matchThreeSetting;
    public MatchThreeSpecialSetting matchThreeSpecialSetting;
    public DynamicPoolManager dynamicPoolTile;
    public DynamicPoolManager dynamicPoolExplosion;
    public SolutionTracker solutionTracker;
    public GoalObjectPool goalObjectPool;
    public InGameBoosterController inGameBoosterController;
    public BonusBombSpawner bonusBombSpawner;
    public MatchThreeSpecialAsset matchThreeSpecialAsset;

    public override void InstallBindings()
    {
        // Every link of this chain is dereferenced at once, so a loadout without a level goal
        // model stops the install before any binding is made.
        LevelContentData levelContentData = bookKeepingMatchThreeLoadData.currentLoadoutData.levelGoalModel.levelContentData;
        // The setting takes the level data before it is bound, and the goals are started before
        // any system exists, so no consumer sees a setting without level data or bookkeeping
        // without goals.
        matchThreeSetting.SetLevelData(levelContentData.levelData);
        bookKeepingMatchThreeData.StartLevel(levelContentData.goals);
        Container.BindInstance(levelContentData);
        Container.BindInstance(levelContentData.levelData);
        // Binding interfaces and self makes each interface the setting implements resolve to this
        // same object.
        Container.BindInterfacesAndSelfTo<MatchThreeSetting>().FromInstance(matchThreeSetting);
        Container.BindInstance(matchThreeSpecialSetting);
        // Both pools share the DynamicPoolManager type, so only these ids tell them apart; a
        // consumer must inject with the matching id string.
        Container.BindInstance(dynamicPoolTile).WithId("DynamicPoolTile");
        Container.BindInstance(dynamicPoolExplosion).WithId("DynamicPoolExplosion");
        Container.BindInstance(solutionTracker);
        Container.BindInstance(goalObjectPool);
        Container.BindInstance(inGameBoosterController);
        Container.BindInstance(bonusBombSpawner);
        Container.BindInstance(matchThreeSpecialAsset);
        // All three boosters are bound to one contract, so consumers can take them together as a
        // List<IInGameBooster>; a single IInGameBooster field would match three bindings.
        Container.BindInstance<IInGameBooster>(new InGameBooster(BoosterType.SHOVEL));
        Container.BindInstance<IInGameBooster>(new InGameBooster(BoosterType.SHOVEL_STRIPE, 0));
        Container.BindInstance<IInGameBooster>(new InGameBooster(BoosterType.SHOVEL_AREA, 1));

        Container.Bind<GameController>().AsSingle();
        // A time limit of, say, 60 picks TimeAttackRule; a limit of 0 or less picks MoveLimitRule.
        // Either way it resolves as GameRule, so UseMove in PlayerInputController reaches
        // whichever rule the level has.
        if (levelContentData.timeLimit > 0)
        {
            // One instance serves both contracts; binding it as ITickable is what gets its Tick
            // called each frame, which MoveLimitRule does not get.
            Container.Bind(typeof(GameRule), typeof(ITickable)).To<TimeAttackRule>().AsSingle();
        }
        else
        {
            Container.Bind<GameRule>().To<MoveLimitRule>().AsSingle();
        }
        Container.Bind<MatchThreeBoard>().AsSingle();
        Container.Bind<BoardPool>().AsSingle();
        Container.Bind<GridInjectContainer>().AsSingle();
        Container.Bind<SolutionCheckerSystem>().AsSingle();
        Container.Bind<MatchThreeBoardIniatorSystem>().AsSingle();
        Container.Bind<MatchThreeRunningSystem>().AsSingle();
        Container.Bind<TileSpawnerSystem>().AsSingle();
        Container.Bind<ReshuffleSystem>().AsSingle();
        // Binding interfaces and self lets Zenject drive a class's ITickable and similar
        // interfaces; classes bound with plain Bind get no such calls and run only when other code
        // calls them.
        Container.BindInterfacesAndSelfTo<WinSystem>().AsSingle();
        Container.Bind<LoseSystem>().AsSingle();
        Container.Bind<QuitSystem>().AsSingle();
        Container.Bind<SmartBombController>().AsSingle();
        Container.Bind<MatchThreeExplosionPoolIniator>().AsSingle();
        Container.Bind<Fentaza.Dreamscapes.Audio.MatchPoolAudioControlSystem>().AsSingle();
        Container.BindInterfacesAndSelfTo<MatchThreeComboViewController>().AsSingle();
        Container.BindInterfacesAndSelfTo<MatchThreeTileMatchViewController>().AsSingle();
        Container.Bind<GameplayTutorialManager>().AsSingle();
        Container.Bind<BoosterSystem>().AsSingle();
        // PlayerInputController is an ITickable, so this binding is what puts its Tick into the
        // frame loop.
        Container.BindInterfacesAndSelfTo<PlayerInputController>().AsSingle();
        Container.BindInterfacesAndSelfTo<GameMechanicController>().AsSingle();
        Container.BindInterfacesAndSelfTo<MatchThreeGoalController>().AsSingle();
        Container.BindInterfacesAndSelfTo<MatchThreeTilePickHandler>().AsSingle();

        // Declared in the same install pass as the bindings, which is enough because injection
        // happens only after installing ends.
        InstallSignals();
    }

    private void InstallSignals()
    {
        Container.DeclareSignal<GameStateSignal>();
        Container.DeclareSignal<GameStateBeforeSignal>();
        Container.DeclareSignal<EndTurnSignal>();
        Container.DeclareSignal<GoalObjectSignal>();
        Container.DeclareSignal<GridSignal>();
        Container.DeclareSignal<ExplosionForceSignal>();

        // Types such as TilePickedSignal are injected and fired by the systems above, which needs
        // their declaration here.
        Container.DeclareSignal<MatchThreeSignal.ReshuffleBeginSignal>();
        Container.DeclareSignal<MatchThreeSignal.ReshuffleEndSignal>();
        Container.DeclareSignal<MatchThreeSignal.PlayerFirstMoveSignal>();
        Container.DeclareSignal<MatchThreeSignal.PlayerLoseSignal>();
        Container.DeclareSignal<MatchThreeSignal.UseBoosterRvSignal>();
        Container.DeclareSignal<MatchThreeSignal.AddBonusMoveSignal>();
        Container.DeclareSignal<MatchThreeSignal.BombComboExecutedSignal>();
        Container.DeclareSignal<MatchThreeSignal.GoalRefreshSignal>();
        Container.DeclareSignal<MatchThreeSignal.BonusCoinSpawnedSignal>();
        Container.DeclareSignal<MatchThreeSignal.BombDespawnedSignal>();
        Container.DeclareSignal<MatchThreeSignal.TileDespawnedSignal>();
        Container.DeclareSignal<MatchThreeSignal.TileGatherSignal>();
        Container.DeclareSignal<MatchThreeSignal.ExplosiveTileSpawnedSignal>();
        Container.DeclareSignal<MatchThreeSignal.TilePickedSignal>();
        Container.DeclareSignal<MatchThreeSignal.PlayOnSelectedSignal>();
        Container.DeclareSignal<MatchThreeSignal.TileSpawnedSignal>();
        Container.DeclareSignal<MatchThreeSignal.PlayOnTriggerSignal>();
        Container.DeclareSignal<MatchThreeSignal.TileHpChangedSignal>();
        Container.DeclareSignal<MatchThreeSignal.TileDecorationDespawnedSignal>();
        Container.DeclareSignal<MatchThreeSignal.EntityDespawnedSignal>();
        Container.DeclareSignal<MatchThreeSignal.SugarRushBeginSignal>();
        Container.DeclareSignal<MatchThreeSignal.SugarRushEndSignal>();
        Container.DeclareSignal<MatchThreeSignal.HammerSuggestionSignal>();
        Container.DeclareSignal<MatchThreeSignal.InitBoosterSpawnedSignal>();
        Container.DeclareSignal<MatchThreeSignal.MatchThreeObjectDespawnedSignal>();
        Container.DeclareSignal<MatchThreeSignal.BombSpawnedSignal>();
        Container.DeclareSignal<MatchThreeSignal.BuyPlayOnSignal>();
        Container.DeclareSignal<MatchThreeSignal.MatchThreeTutorialSequenceStartSignal>();
        Container.DeclareSignal<MatchThreeSignal.MatchThreeTutorialSequenceFinishedSignal>();
        Container.DeclareSignal<MatchThreeSignal.AdviceBoosterTriggeredSignal>();
        Container.DeclareSignal<MatchThreeSignal.AdviceBoosterResponseSignal>();
    }
}
