/*
 * Flies a pooled bonus-bomb particle from its spawn point to a chosen tile along an arc, then
 * turns that tile into an explosive, tags it with the bonus-rule bomb source, and returns itself
 * to the pool. SetTarget stores the bomb index and tile and starts the flight coroutine. On
 * arrival the particle unregisters from BonusBombSpawner, which moves the game to the finishing
 * state once its list is empty.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Zenject;
using Fentaza.Dreamscapes;

public class BonusBombParticle : MonoBehaviour
{
    [Inject] private DiContainer _container;
    [Inject] private BonusBombSpawner _bonusBombSpawner;
	[Inject(Id = "DynamicPoolExplosion")] private DynamicPoolManager _dynamicPoolManager;

    public GameObject changeBombEffectPrefab;
    
    /// <summary>
    /// -1 means no target has been assigned; while it or the tile is unset, the coroutine does
    /// nothing.
    /// </summary>
    private int _bombIndex = -1;
    public float yParabolicOffset = 2f;

    public float timeToArrive = 1f;
    private Tile _targetTile;

    public void SetTarget(int bombIndex, Tile t)
    {
        _bombIndex = bombIndex; 
        _targetTile = t;
        StartCoroutine(MovingToTarget());
    }

    IEnumerator MovingToTarget()
    {
        if (_bombIndex != -1 && _targetTile != null)
        {
            var timer = 0f;

            var origin = transform.position;

            // The tile position is read every frame, so a tile that moves is followed until the
            // particle is within 0.1 units of it.
            while(Mathf.Abs(Vector3.Distance(_targetTile.transform.position, transform.position)) >= 0.1f)
            {
                timer += Time.deltaTime / timeToArrive;

                // Clamping keeps Lerp from overshooting, so at 1 the particle rests on the tile
                // with no arc height and the loop can end.
                if (timer > 1f)
                {
                    timer = 1f;
                }

                // With the default offset of 2, a timer of 0.5 lifts the particle by 2.
                float height = Mathf.Sin(Mathf.PI * timer) * yParabolicOffset;
                transform.position = Vector3.Lerp(origin, _targetTile.transform.position, timer) + Vector3.up * height;
                
                yield return null;
            }

            transform.position = _targetTile.transform.position;
            
            _targetTile.DespawnTileOnly();
            var explosiveTile = _targetTile.TurnToExplosiveIndex(_bombIndex);
            if (explosiveTile is StripeExplosiveTile) {
                ((StripeExplosiveTile) explosiveTile).ReRandomDirection();
            }
            if (_bonusBombSpawner != null)
            {
                _bonusBombSpawner.RemoveBonusBombParticle(this);
            }
            explosiveTile.analytics_bombSource = AnalyticsConst.BombSource.BONUS_RULE;

            var changeBombEffectGo = _dynamicPoolManager.SpawnObject(changeBombEffectPrefab, transform.position);
            changeBombEffectGo.transform.position = transform.position;

            _dynamicPoolManager.DespawnObject(GetComponent<DynamicPoolObject>());
        }

        yield return null;
    }
}
