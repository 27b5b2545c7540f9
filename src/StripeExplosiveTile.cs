/*
 * Drives a striped explosive tile: it always reports IsExplosive and shows one of two staff
 * sprites, vertical or horizontal, for its stripe direction. The direction comes from its entity
 * data when data is set. It can later be set outright, chosen at random, derived from a smart
 * bomb's match direction or flipped, and each such change goes through Refresh, which also
 * refreshes the colour. Its explosion radius is a StripeBombController taken from the dynamic pool
 * at the tile's position.
 */
using System.Collections.Generic;
using Spine.Unity;
using UnityEngine;
using Zenject;
using Fentaza.Dreamscapes;
using Fentaza.Dreamscapes.Utility;

public class StripeExplosiveTile : ExplosiveTile
{
    public override bool IsExplosive
    {
        get { return true; }
    }

    public StripeExplosiveEntityData StripeExplosiveEntityData
    {
        get
        {
            if (this.ExplosiveEntityData != null)
            {
                return (StripeExplosiveEntityData)this.ExplosiveEntityData;
            }

            return null;
        }
    }
    public GridTile stripeAreaGrid;
    public SpriteRenderer hStaffSpriteRenderer;
    public SpriteRenderer vStaffSpriteRenderer;

    StripeDirection stripeDirection;
    public StripeDirection StripeDirection
    {
        get { return stripeDirection; }
        set { stripeDirection = value; }

    }

    [Inject]
    private MatchThreeSpecialSetting _specialSetting;
    
    public override Tile Init(TileData td)
    {
        this.InitBool();
        // Builds fresh stripe entity data from the tile data and clears isExploded, so the tile
        // starts unexploded.
        StripeExplosiveEntityData seed = new StripeExplosiveEntityData(td);
        seed.Init(td);
        this.SetTileEntityData(seed);
        SpawnExplosiveIdleEffect();
        isExploded = false;
        return this;
    }

    public override void SetTileEntityData(EntityBehaviourData enData, bool spriteOnly = false)
    {
        if (!spriteOnly)
        {
            base.SetEntityData(enData);

            // A stripe with no colour gets a random matchable colour from the level. When a frame
            // is used, its animator is picked to match that colour if the explosive requires one.
            if (this.ExplosiveEntityData.tileColor == null)
            {
                this.ExplosiveEntityData.tileColor = _matchThreeSetting.levelData.GetRandomMatchableTileData();
                
                if (IsUseFrame())
                {
                    if (this.ExplosiveData.requireColor)
                    {
                        tileFrameAnimator.SetRuntimeAnimator(((ExplosiveData)enData.entityData).GetFrameAnimatorForColor(this.ExplosiveEntityData.tileColor));
                    }
                    else
                    {
                        tileFrameAnimator.SetRuntimeAnimator(((ExplosiveData)enData.entityData).frameAnimator);
                    }
                }
            }

            if (this.StripeExplosiveEntityData != null)
            {
                // The direction is copied from the entity data, and Refresh below then shows the
                // matching staff sprite.
                this.StripeDirection = StripeExplosiveEntityData.stripeDirection;
            }
        }
        SpawnExplosiveIdleEffect();
        if (enData != null)
            Refresh();
    }

    void Refresh()
    {
        RefreshColorTile();
        if (StripeDirection == StripeDirection.VERTICAL)
        {
            vStaffSpriteRenderer.gameObject.SetActive(true);
            hStaffSpriteRenderer.gameObject.SetActive(false);
        }
        else if (StripeDirection == StripeDirection.HORIZONTAL)
        {
            vStaffSpriteRenderer.gameObject.SetActive(false);
            hStaffSpriteRenderer.gameObject.SetActive(true);
        }
    }

    public override void Despawn(TileEntityData despawner, bool selfOnly, bool force = false, bool disappear = true, NeighbourDirection matchDirection = NeighbourDirection.SELF, Tile swapPair = null)
    {
        base.Despawn(despawner, selfOnly, force, disappear, matchDirection, swapPair);
    }

    public void SetStripeAreaGrid(GridTile grid)
    {
        this.stripeAreaGrid = grid;
    }

    public override void Explode(TileEntityData despawner, Tile swapPair, GridTile targetGrid)
    {
        base.Explode(despawner, swapPair, null);
    }
    /// <summary>
    /// Returns a list holding one StripeBombController, spawned from the pool at this tile's
    /// position and reinitialised.
    /// </summary>
    public override List<ExplosionRadius> GetBaseBombRadius()
    {
        List<ExplosionRadius> result = new List<ExplosionRadius>();
        Vector3 directionA = Vector3.up;
        Vector3 directionB = Vector3.down;
        if (StripeDirection == StripeDirection.HORIZONTAL)
        {
            directionA = Vector3.left;
            directionB = Vector3.right;
        }


        var explosiveA = SummonStripeRadius(directionA,false);
        result.Add(explosiveA);
        
        return result;
    }

    public StripeBombController SummonStripeRadius(Vector3 dir, bool explodeDirectly = true)
    {
        var go = _dynamicPoolManager.SpawnObject(
            this.ExplosiveData.explosiveRadiusPrefab, this.transform.position).GetComponent<StripeBombController>();
        go.ReInit();
        return go;
    }
    public void SetDirection(StripeDirection dir)
    {
        StripeDirection = dir;
        Refresh();
	}

    public void ReRandomDirection()
    {
        // Random.Range with ints excludes the upper bound, giving 1 to 100, so 50 of the 100
        // values pick vertical, an even split.
        int rand = Random.Range(1,101);
        if (rand <= 50)
        {
            SetDirection(StripeDirection.VERTICAL);
		}
        else
        {
            SetDirection(StripeDirection.HORIZONTAL);
		}
	}

    public void SetDirection(SmartBomb sb)
    {
        if(sb != null)
        {
            this.SetColorTile(sb.chosenTile.tileData);
            // The stripe runs across the match: a horizontal match gives a vertical stripe and the
            // reverse. Other match directions keep the current one, and the colour comes from the
            // bomb's chosen tile.
            if (sb.matchDirection == MatchDirection.HORIZONTAL)
            {
                StripeDirection = StripeDirection.VERTICAL;
            }
            else if (sb.matchDirection == MatchDirection.VERTICAL)
            {
                StripeDirection = StripeDirection.HORIZONTAL;
            }
            Refresh();
        }
    }

    protected override void ReadjustDecorationsSortingIndex()
    {
        // Both staff sprites take the tile's sorting index, or the frame animator's when a frame
        // is used, and decorations go one above so they draw over the staff.
        int tileDecorationsCount = tileDecorations.Count;
        int index = GetSpriteRendererSortingIndex();
        if (IsUseFrame())
        {
            index = tileFrameAnimator.GetSortingIndex();
        }
        vStaffSpriteRenderer.sortingOrder = index;
        hStaffSpriteRenderer.sortingOrder = index;
        for (int a = 0; a < tileDecorationsCount; a++)
        {
            tileDecorations[a].SetSortingLayer(index + 1);
        }
    }

    public override void RefreshDecoration()
    {
        base.RefreshDecoration();
        // Scans decorations from last to first: if any has hideTile set, both staffs are hidden;
        // otherwise Refresh shows the one for the current direction. With no decorations, the
        // staffs are left as they are.
        if(tileDecorations.Count > 0)
        {
			int i = tileDecorations.Count-1;
			bool flag = true;
			for(; i>=0; i--)
			{
				if (tileDecorations[i].tileDecorationData.hideTile)
				{
					flag = false;
					break;
				}
			}
			if (!flag)
			{
				vStaffSpriteRenderer.gameObject.SetActive(false);
				hStaffSpriteRenderer.gameObject.SetActive(false);
			}
            else
            {
                this.Refresh();
            }
        }
    }

    /// <summary>
    /// Flips the given direction rather than the tile's current one: passing HORIZONTAL sets
    /// VERTICAL.
    /// </summary>
    public void ReverseDirection(StripeDirection stripeDirection)
    {
        if (stripeDirection == StripeDirection.HORIZONTAL)
        {
            SetDirection(StripeDirection.VERTICAL);
        } 
        else if (stripeDirection == StripeDirection.VERTICAL)
        {
            SetDirection(StripeDirection.HORIZONTAL);
        }
    }
}
