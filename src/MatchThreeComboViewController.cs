/*
 * Counts the bombs despawned during a turn, and at the end of the turn spawns a combo text effect
 * chosen from the solution combo count plus that bomb count. Initialize prewarms one pooled
 * instance of each combo effect prefab and subscribes to both signals; Dispose unsubscribes.
 * EndTurnSignal is the empty signal type that marks the end of a turn.
 */
using Fentaza.Dreamscapes;
using static Fentaza.Dreamscapes.MatchThreeSignal;
using Zenject;
using System;
using UnityEngine;

public class MatchThreeComboViewController : IInitializable, IDisposable
{
    [Inject]
    private GameRule                                gameRule;
    [Inject]
    private MatchThreeSetting                     matchThreeSetting;
    [Inject]
    private MatchThreeSpecialAsset              matchThreeSpecialAsset;
    [Inject]
    private BookKeepingMatchThreeData       bookKeepingMatchThreeData;
    [Inject(Id = "DynamicPoolExplosion")]
    protected DynamicPoolManager                  _dynamicPoolManager;
    [Inject]
    private EndTurnSignal                                endTurnSignal;
    [Inject]
    private BombDespawnedSignal            bombDespawnedSignal;

    public int despawnBombCountOnTurn;

    public void Initialize()
    {
        InitPool();
        endTurnSignal.Listen(HandleEndTurnSignal);
        bombDespawnedSignal.Listen(HandleBombDespawned);
    }


    public void Dispose()
    {
        endTurnSignal.Unlisten(HandleEndTurnSignal);
        bombDespawnedSignal.Unlisten(HandleBombDespawned);
    }

    private void InitPool()
    {
        var count = matchThreeSpecialAsset.matchThreeComboTextEffectDataList.Count;

        for (int i = 0; i < count; ++i)
        {
            _dynamicPoolManager.AddNewPool(matchThreeSpecialAsset.matchThreeComboTextEffectDataList[i].comboTextEffectPrefab, 1);
        }
    }

    private void HandleEndTurnSignal()
    {
        // The count is copied and reset first, so every end of turn clears it even when one of the
        // early returns below skips the effect.
        int despawnBombTemp = despawnBombCountOnTurn;

        despawnBombCountOnTurn = 0;

        if (!bookKeepingMatchThreeData.tutorialEnd)
        {
            return;
        }

        if (bookKeepingMatchThreeData.Win)
        {
            return;
        }

        if (gameRule.CheckLose())
        {
            return;
        }

        // The lookup key is the two counts plus one; for example, 2 solution combos and 1
        // despawned bomb request the effect data for 4.
        var matchThreeTextEffectData = matchThreeSpecialAsset.GetMatchThreeComboTextEffectData(bookKeepingMatchThreeData.solutionComboCount + despawnBombTemp + 1);

        if (matchThreeTextEffectData == null)
        {
            return;
        }

        if (matchThreeTextEffectData.comboTextEffectPrefab == null)
        {
            return;
        }

        // The effect appears at the setting's centre position, not at any tile.
        _dynamicPoolManager.SpawnObject(matchThreeTextEffectData.comboTextEffectPrefab, matchThreeSetting.centerPosition);
    }

    private void HandleBombDespawned(AnalyticsConst.BombType bombType, AnalyticsConst.BombSource bombSource)
    {
        // Every bomb despawn is counted, whatever its type or source.
        despawnBombCountOnTurn++;
    }
}

public class EndTurnSignal : Signal<EndTurnSignal>
{
}
