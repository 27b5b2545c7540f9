/*
 * Plays a burst of particle effects and sounds when the player receives extra moves, either from a
 * play-on choice or from a bonus-move signal. Both handlers stop any running burst and start a new
 * coroutine whose burst count comes from the move count, so only one sequence runs at a time. The
 * signal subscriptions last from OnEnable to OnDisable.
 */
using System.Collections;
using static Fentaza.Dreamscapes.AnalyticsConst;
using Fentaza.Dreamscapes.Audio;
using UnityEngine;
using Zenject;
using PlayOnSelectedSignal = Fentaza.Dreamscapes.MatchThreeSignal.PlayOnSelectedSignal;
using AddBonusMoveSignal = Fentaza.Dreamscapes.MatchThreeSignal.AddBonusMoveSignal;
using BookKeepingMatchThreeData = Fentaza.Dreamscapes.BookKeepingMatchThreeData;

public class RuleParticleEffect : MonoBehaviour
{
    [Inject(Id = "DynamicPoolExplosion")]
    private DynamicPoolManager _dynamicPoolManager;

    [Inject]
    private GameRule _gameRule;

    [Inject]
    private PlayOnSelectedSignal playOnSelectedSignal;

    [Inject]
    private AddBonusMoveSignal addBonusMoveSignal;

    [Inject]
    private MatchThreeSetting matchThreeSetting;

    [Inject]
    private GameConfigGetter gameConfigGetter;

    [Inject]
    private BookKeepingMatchThreeData bookKeepingMatchThreeData;
    private Coroutine coroutineRuleEffect;

    public GameObject ruleParticleEffectPrefab;

    private void OnEnable()
    {
        playOnSelectedSignal.Listen(HandlePlayOnTrigger);
        addBonusMoveSignal.Listen(HandleAddBonusMove);
    }

    private void OnDisable()
    {
        playOnSelectedSignal.Unlisten(HandlePlayOnTrigger);
        addBonusMoveSignal.Unlisten(HandleAddBonusMove);
    }

    private void HandlePlayOnTrigger(PlayOnSelection selection)
    {
        if (coroutineRuleEffect != null)
        {
            // Stopping first drops the rest of an earlier burst, so a new grant does not overlap
            // it.
            StopCoroutine(coroutineRuleEffect);
        }

        // Reward data is chosen by the recorded lose count and by whether rewarded ads were used.
        // Its moveRuleExtend gives the move count for the effect.
        var playOnData = gameConfigGetter.GameConfig_PlayOn_GetPlayOnRewardData(
            bookKeepingMatchThreeData.loseCount,
            bookKeepingMatchThreeData.isUsingPlayOnRewardedAds);

        int moveRuleCount = playOnData.moveRuleExtend;
        coroutineRuleEffect = StartCoroutine(Coroutine_StartRuleEffect(moveRuleCount));
    }

    private void HandleAddBonusMove(AddBonusMoveSource source, int addedMoves)
    {
        if (coroutineRuleEffect != null)
        {
            StopCoroutine(coroutineRuleEffect);
        }

        coroutineRuleEffect = StartCoroutine(Coroutine_StartRuleEffect(addedMoves));
    }

    /// <summary>
    /// Each iteration plays the play-on UI sound, spawns one effect from the injected pool at this
    /// object's position, and waits ruleLimitDelay seconds. The burst count is the move count
    /// divided by ruleLimitMoveSpeed and rounded up by Mathf.Ceil: 10 moves at a speed of 5 give 2
    /// bursts, and 0 moves give none.
    /// </summary>
    private IEnumerator Coroutine_StartRuleEffect(int progressValue)
    {
        int addRule = progressValue;
        int animationCount = (int)Mathf.Ceil(addRule / matchThreeSetting.ruleLimitMoveSpeed);
        WaitForSeconds waitDelay = new WaitForSeconds(matchThreeSetting.ruleLimitDelay);
        for (int i = 0; i < animationCount; i++)
        {
            AudioControlManager.Instance.uiAudioManager.PlayAudioPlayOnEffect();
            _dynamicPoolManager.SpawnObject(ruleParticleEffectPrefab, transform.position);
            yield return waitDelay;
        }
    }
}
