/*
 * Spawns pooled bonus-bomb particles at this object's position, sends each toward a tile with a
 * bomb index, and keeps a list of those still in flight. Each particle reports its arrival through
 * RemoveBonusBombParticle, and when the last one has arrived the game state changes to
 * ON_FINISHING.
 */
using System.Collections.Generic;
using UnityEngine;
using Zenject;

public class BonusBombSpawner : MonoBehaviour
{
    [Inject] private GameController _gameController;
    [Inject] private DiContainer _container;
    [Inject(Id = "DynamicPoolExplosion")] private DynamicPoolManager _dynamicPoolManager;
    
    private List<BonusBombParticle> bonusBombParticles;

    public GameObject bonusBombParticlePrefab;

    private void Awake()
    {
        bonusBombParticles = new List<BonusBombParticle>();
    }

    public void SpawnBonusBombParticle(int index, Tile t)
    {
        var go = _dynamicPoolManager.SpawnObject(bonusBombParticlePrefab, transform.position);
        var particle = go.GetComponent<BonusBombParticle>();
        particle.transform.position = transform.position;
        particle.SetTarget(index, t);
        bonusBombParticles.Add(particle);
    }

    public void RemoveBonusBombParticle(BonusBombParticle bbp)
    {
        bonusBombParticles.Remove(bbp);

        // The state change happens whenever a removal leaves the list empty, so it waits for the
        // last particle in flight.
        if (bonusBombParticles.Count == 0)
        {
            _gameController.ChangeGameState(GameState.ON_FINISHING);
        }
    }
}
