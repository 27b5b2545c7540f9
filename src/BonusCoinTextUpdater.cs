/*
 * Links the bonus-coin signal to the coin spawner on the same GameObject. Each
 * BonusCoinSpawnedSignal spawns a flying coin, and each coin's arrival passes its value to the
 * bookkeeping data along with the current game state. Listeners attach in OnEnable and detach in
 * OnDisable, so while this object is disabled it neither spawns nor counts coins.
 */
using Fentaza.Dreamscapes;
using UnityEngine;
using UnityEngine.UI;
using Zenject;
using static Fentaza.Dreamscapes.MatchThreeSignal;

public class BonusCoinTextUpdater : MonoBehaviour
{
    [Inject]
    private GameConfigGetter gameConfigGetter;
    
    [Inject] 
    private BookKeepingMatchThreeData bookKeepingMatchThreeData;
    
    [Inject] 
    private BonusCoinSpawnedSignal bonusCoinSpawnSignal;
    
    [Inject]
    private GameController gameController;

    
    private BonusCoinCollectSpawner bonusCoinCollectSpawner;

    void Awake()
    {
        // The spawner is fetched in Awake because OnEnable subscribes to its event.
        bonusCoinCollectSpawner = GetComponent<BonusCoinCollectSpawner>();
    }
    
    private void OnEnable()
    {
        bonusCoinSpawnSignal.Listen(HandleOnBonusCoinSpawn);
        bonusCoinCollectSpawner.onCoinCollectedEvent += OnCoinUpdate;
    }

    private void OnDisable()
    {
        bonusCoinSpawnSignal.Unlisten(HandleOnBonusCoinSpawn);
        bonusCoinCollectSpawner.onCoinCollectedEvent -= OnCoinUpdate;
    }

    private void HandleOnBonusCoinSpawn(int  coinValue, Transform spawnPosition)
    {
        bonusCoinCollectSpawner.SpawnCoin(spawnPosition, coinValue);
    }

    public void OnCoinUpdate(int coinValue)
    {
        bookKeepingMatchThreeData.TryToAddBonusBombGoldText(coinValue, gameController.currentGameState);
    }
}
