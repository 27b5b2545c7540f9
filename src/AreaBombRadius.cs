/*
 * Area bomb explosion that clears grid cells around the bomb's cell in rings, nearest first, with
 * a pause between rings. Both coroutines collect candidate cells with a 2D box overlap and keep
 * those within range by grid distance. They then fire an optional force signal, clear each ring in
 * turn and end in the base class's FinishExploding. The swap version first widens the range when
 * the partner is also an area bomb.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Zenject;
using Fentaza.Dreamscapes;

public class AreaBombRadius : ExplosionRadius {

	[Inject] MatchThreeSpecialSetting _specialSetting;

    /// <summary>
    /// Sends the no-delay entry point through the four-argument overload with areaEnableDelay, so
    /// the settings decide whether the bomb waits before going off.
    /// </summary>
    public override void Explode (ExplosiveTile explosionData, GridTile grid, Tile swapPair) {
        Explode( explosionData, grid, swapPair, _specialSetting.areaEnableDelay );
    }

    protected override IEnumerator Exploding (ExplosiveTile explosionData, GridTile grid, bool useDelay) {
        _gameController.ChangeGameState( GameState.ON_EXPLODE );

        if( useDelay ) yield return AddDelay( _specialSetting.areaInitialDelay );

        _dynamicPoolManager.SpawnObject( explosionParticle, transform.position );

        int range = _specialSetting.areaBombRange;
        WaitForSeconds waitExplosionDelay = new WaitForSeconds(_matchThreeSetting.explodeDelay);

        // Corners of a box centred on the bomb, pointA top-left and pointB bottom-right; with
        // tileGap (1, 1) and range 3 each corner is 3 units out, covering 7 by 7 cells. Abs keeps
        // the corners on the correct sides whatever the sign of tileGap.
        Vector2 pointA = transform.position;
        pointA.x -= Mathf.Abs( _matchThreeSetting.tileGap.x * range );
        pointA.y += Mathf.Abs( _matchThreeSetting.tileGap.y * range );

        Vector2 pointB = transform.position;
        pointB.x += Mathf.Abs( _matchThreeSetting.tileGap.x * range );
        pointB.y -= Mathf.Abs( _matchThreeSetting.tileGap.y * range );

        var cols = Physics2D.OverlapAreaAll(pointA, pointB, (int)_matchThreeSetting.gridMask);
        var colLength = cols.Length;
        List<GridTile> affectedGrid = new List<GridTile>();
        for(int i=0; i<colLength; ++i) {
            GridTile collidingGrid = cols[i].GetComponent<GridTile>();
            if( collidingGrid != null && collidingGrid != grid ) {
                // The square box can hold cells beyond the range as GetGridDistance measures it,
                // so they are dropped here; the bomb's own cell was already skipped.
                if( grid.GetGridDistance( collidingGrid ) <= range)
                	affectedGrid.Add( collidingGrid );
            }
        }
        // This signal is an optional injection, so it may be null; the force range is the blast
        // range plus two, which gives 5 for range 3.
        if( explosionForceSignal != null ) {
            explosionForceSignal.Fire( new ExplosionForceData( range + 2, grid.column, grid.row, _specialSetting.areaBombForceMultiplier ) );
        }

        // Pass d clears only cells at exactly distance d and removes them from the list. g
        // advances only when nothing was removed, since RemoveAt shifts the next entry into slot
        // g. A cell with a tile despawns the tile, and an empty cell despawns itself.
        for(int d=1; d<=range; ++d) {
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

            // One wait per ring, so range 3 makes three explodeDelay pauses before finishing.
            yield return waitExplosionDelay;
        }

        FinishExploding();

        yield return null;
    }

    protected override IEnumerator ExplodingSwap (ExplosiveTile explosionData, GridTile grid, Tile swapPair, bool useDelay) {
        _gameController.ChangeGameState( GameState.ON_EXPLODE );

        if( useDelay ) yield return AddDelay( _specialSetting.areaInitialDelay );

        _dynamicPoolManager.SpawnObject( explosionParticle, transform.position );

        int range = _specialSetting.areaBombRange;
        // Only an area bomb partner raises the range to doubleAreaBombRange, fires the combo
        // signal and makes the partner disappear; any other partner keeps areaBombRange.
        if( swapPair is ExplosiveTile ) {
            ExplosiveTile swapPairEx = (ExplosiveTile)swapPair;
            if( swapPairEx.ExplosiveData.explosiveType == ExplosiveType.AREA ) {
                range = _specialSetting.doubleAreaBombRange;
                bombComboExecutedSignal.Fire( explosionData, swapPairEx, null );

                swapPair.Disappear( true, false );
            }
        }


        WaitForSeconds waitExplosionDelay = new WaitForSeconds(_matchThreeSetting.explodeDelay);

        Vector2 pointA = transform.position;
        pointA.x -= Mathf.Abs( _matchThreeSetting.tileGap.x * range );
        pointA.y += Mathf.Abs( _matchThreeSetting.tileGap.y * range );

        Vector2 pointB = transform.position;
        pointB.x += Mathf.Abs( _matchThreeSetting.tileGap.x * range );
        pointB.y -= Mathf.Abs( _matchThreeSetting.tileGap.y * range );

        var cols = Physics2D.OverlapAreaAll(pointA, pointB, (int)_matchThreeSetting.gridMask);
        var colLength = cols.Length;
        List<GridTile> affectedGrid = new List<GridTile>();
        for(int i=0; i<colLength; ++i) {
            GridTile collidingGrid = cols[i].GetComponent<GridTile>();
            if( collidingGrid != null && collidingGrid != grid ) {
                if( grid.GetGridDistance( collidingGrid ) <= range)
                affectedGrid.Add( collidingGrid );
            }
        }

        if( explosionForceSignal != null ) {
            explosionForceSignal.Fire( new ExplosionForceData( range + 2, grid.column, grid.row, _specialSetting.areaBombForceMultiplier ) );
        }

        for(int d=1; d<=range; ++d) {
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

        yield return null;
    }
}
