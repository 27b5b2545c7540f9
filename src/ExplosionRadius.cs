/*
 * Base behaviour for pooled explosion objects that clear grid cells around a bomb over several
 * frames. Explode moves the object onto the bomb's cell, records it in a static list of running
 * explosions and starts one of two coroutines, depending on whether a swap partner was given;
 * subclasses override those coroutines. FinishExploding removes the object from the list and
 * returns it to its pool. When that empties the list, it calls AnimateTime on the running system.
 * ReInit has to run before reuse, because Explode does nothing once isExploded is set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Zenject;
using Fentaza.Dreamscapes;

public class ExplosionRadius : MonoBehaviour {

    [Inject] protected MatchThreeSetting _matchThreeSetting;
    [Inject] protected GameController _gameController;
    [Inject] protected MatchThreeRunningSystem _matchThreeRunningSystem;
    [Inject(Id = "DynamicPoolExplosion")] protected DynamicPoolManager _dynamicPoolManager;
    [Inject] protected MatchThreeSignal.BombComboExecutedSignal bombComboExecutedSignal;

    /// <summary>
    /// May stay null when nothing is bound, which is why callers check it before firing.
    /// </summary>
    [InjectOptional]
    protected ExplosionForceSignal explosionForceSignal;

    protected DynamicPoolObject dynamicPoolObject;

    /// <summary>
    /// Shared by all instances and null until the first Explode, so Init only clears it once it
    /// exists.
    /// </summary>
    public static List<ExplosionRadius> expRadiuses;
    public GameObject explosionParticle;
    public bool isAlive = true;
    protected bool isExploded = false;

    [HideInInspector]
    public ExplosiveTileEntityData expData;

    protected virtual void Awake() {
        dynamicPoolObject = GetComponent<DynamicPoolObject>();
    }

    public virtual void ReInit () {
        isAlive = true;
        isExploded = false;
        expData = null;
        SetParticleOn( false );
    }

    public static void Init() {
        if( expRadiuses != null ) {
            expRadiuses.Clear();
        }
    }

    public virtual void Explode( ExplosiveTile explosionData, GridTile grid, Tile swapPair ) {
        Explode( explosionData, grid, swapPair, false );
    }

    /// <summary>
    /// isExploded makes a repeat call a no-op until ReInit, and the Contains check keeps one list
    /// entry per instance.
    /// </summary>
    public virtual void Explode( ExplosiveTile explosionData, GridTile grid, Tile swapPair, bool useDelay ) {
        if( !isExploded ) {
            isExploded = true;
            isAlive = true;
            if( expRadiuses == null ) expRadiuses = new List<ExplosionRadius>();
            if( !expRadiuses.Contains( this ) ) {
                expRadiuses.Add( this );

                this.transform.position = grid.transform.position;
                expData = explosionData.ExplosiveEntityData;

                if( swapPair != null ) {
                    StartCoroutine( ExplodingSwap( explosionData, grid, swapPair, useDelay ) );
                } else {
                    StartCoroutine( Exploding( explosionData, grid, useDelay ) );
                }
            }
        }
    }

    /// <summary>
    /// Default blast: the search box uses ExplosiveData.range while the distance filter and ring
    /// loop use MaxDistance, and useDelay is not read. Rings are cleared from distance 1 outward
    /// with one explodeDelay wait each.
    /// </summary>
    protected virtual IEnumerator Exploding ( ExplosiveTile explosionData, GridTile grid, bool useDelay ) {
        _gameController.ChangeGameState( GameState.ON_EXPLODE );

        Vector2 pointA = transform.position;
        pointA.x -= Mathf.Abs( _matchThreeSetting.tileGap.x * expData.ExplosiveData.range );
        pointA.y += Mathf.Abs( _matchThreeSetting.tileGap.y * expData.ExplosiveData.range );

        Vector2 pointB = transform.position;
        pointB.x += Mathf.Abs( _matchThreeSetting.tileGap.x * expData.ExplosiveData.range );
        pointB.y -= Mathf.Abs( _matchThreeSetting.tileGap.y * expData.ExplosiveData.range );

        var cols = Physics2D.OverlapAreaAll(pointA, pointB, (int)_matchThreeSetting.gridMask);
        var colLength = cols.Length;
        List<GridTile> affectedGrid = new List<GridTile>();
        for(int i=0; i<colLength; ++i) {
            GridTile collidingGrid = cols[i].GetComponent<GridTile>();
            if( collidingGrid != null && collidingGrid != grid ) {
                if( grid.GetGridDistance( collidingGrid ) <= expData.ExplosiveData.MaxDistance)
                	affectedGrid.Add( collidingGrid );
            }
        }

        WaitForSeconds waitExplosionDelay = new WaitForSeconds(_matchThreeSetting.explodeDelay);

        for(int d=1; d<=expData.ExplosiveData.MaxDistance; ++d) {
            for(int g=0; g<affectedGrid.Count; ) {
                if( grid.GetGridDistance( affectedGrid[ g ] ) == d ) {
                    if( affectedGrid[ g ].HasTile() ) {
                        affectedGrid[ g ].tile.Despawn( expData, true );
                    } else {
                        affectedGrid[ g ].Despawn();
                    }

                    affectedGrid.RemoveAt( g );
                } else {
                    ++g;
                }
            }

            yield return waitExplosionDelay;
        }

        FinishExploding();
    }

    /// <summary>
    /// Unless a subclass overrides it, a swap explosion clears nothing and finishes at once.
    /// </summary>
    protected virtual IEnumerator ExplodingSwap (ExplosiveTile explosionData, GridTile grid, Tile swapPair, bool useDelay) {
        FinishExploding();

        yield return null;
    }

    /// <summary>
    /// Waits until the summed frame time reaches duration, then one more frame; 0.5 seconds at 60
    /// fps is about 30 frames plus 1, and a zero or negative duration yields a single frame.
    /// </summary>
    protected IEnumerator AddDelay( float duration ) {
        var currTime = 0f;
        while( currTime < duration ) {
            currTime += Time.deltaTime;
            yield return null;
        }

        yield return null;
    }

    protected void DespawnGrid( GridTile grid, bool selfOnly ) {
        // Null cells are skipped, and so is any subclass of GridTile, because the type test
        // matches GridTile exactly.
        if( grid != null && grid.GetType().Equals( typeof( GridTile ) ) ) {
            if( grid.HasTile() ) {
                grid.tile.Despawn( expData, selfOnly );
            } else {
                grid.Despawn();
            }
        }
    }

    protected void SetParticleOn( bool active ) {
        if( explosionParticle != null )
            explosionParticle.SetActive( active );
    }

    protected void FinishExploding () {
        SetParticleOn( false );
        OnEndExploding();
    }

    public void RemoveFromExplosionRadius() {
        expRadiuses.Remove( this );

        // Only the last explosion to leave the list triggers AnimateTime, so overlapping
        // explosions call it once when all have ended.
        if( expRadiuses.Count == 0 ) {
            _matchThreeRunningSystem.AnimateTime();
        }
    }

    public void OnEndExploding() {
        RemoveFromExplosionRadius();
        dynamicPoolObject.DespawnPoolObject();
    }

    /// <summary>
    /// Ends the explosion early by marking it not alive and running the same cleanup as a normal
    /// finish.
    /// </summary>
    public virtual void BlockByBlocker() {
        isAlive = false;
        FinishExploding();
    }
}
