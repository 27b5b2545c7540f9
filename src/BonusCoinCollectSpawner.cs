/*
 * Spawns pooled coin particles from a DynamicPoolManager on the same GameObject, starts their
 * flight to collectPoint, and tracks them in a list. Each coin calls OnCoinCollected on arrival.
 * That method raises onCoinCollectedEvent with the coin's value, then returns the coin to the pool
 * and drops it from the list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BonusCoinCollectSpawner : MonoBehaviour
{
    private DynamicPoolManager dynamicPoolManagerCoin;
    
    [HideInInspector]
    public List<BonusCoinCollectParticle> coinCollectParticleList;
    
    public Transform collectPoint;
    public GameObject bonusCollectCoinPrefab;
    
    public event Action<int> onCoinCollectedEvent;

    private void Awake()
    {
        coinCollectParticleList = new List<BonusCoinCollectParticle>();
        dynamicPoolManagerCoin = GetComponent<DynamicPoolManager>();
    }

    public void OnCoinCollected(BonusCoinCollectParticle coin)
    {
        // The check is needed because the event is null until a listener, such as the coin text
        // updater, subscribes.
        if (onCoinCollectedEvent != null)
        {
            onCoinCollectedEvent(coin.coinValue);
        }
        dynamicPoolManagerCoin.DespawnObject(coin.GetComponent<DynamicPoolObject>());
        coinCollectParticleList.Remove(coin);
    }

    public void SpawnCoin(Transform spawnPosition, int coinValue)
    {
        var go = dynamicPoolManagerCoin.SpawnObject(bonusCollectCoinPrefab, spawnPosition.position);
        var coin = go.GetComponent<BonusCoinCollectParticle>();
        coin.Init(this, collectPoint, coinValue);
        coin.StartCollectAnimation();
        coinCollectParticleList.Add(coin);
    }
}
