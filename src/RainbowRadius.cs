/*
 * Runs the rainbow special's explosion as coroutines that summon trail effects, poll every frame
 * until each trail reports finishAnimating, then act on the targets and end with FinishExploding.
 * With no partner, the targets are all tiles of one random matchable colour, and they are
 * despawned. Swapped with another rainbow, trails play between the two and every other grid is
 * despawned in rings by distance. Swapped with another explosive, tiles of the partner's colour
 * become copies of it and go off one by one; swapped with a plain tile, that colour is cleared.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Zenject;

public class RainbowRadius : ExplosionRadius
{
	[Inject]
	private DiContainer _container;

	[Inject]
	private MatchThreeSpecialSetting _specialSetting;

	public GameObject rainbowLinePrefab;
	/// <summary>
	/// Created through the DiContainer so each copy gets its injections; every copy is parented to
	/// this object and destroyed once the trails have landed.
	/// </summary>
	public GameObject rainbowTrailEffectPrefab;
	[Inject]
	private SmartBombController _smartBombController;
	[Inject]
	private SolutionCheckerSystem _solutionCheckerSystem;
	[Inject]
	private MatchThreeBoard _board;
	[Inject]
	private BoardPool _boardPool;

	[Inject]
	private Fentaza.Dreamscapes.Audio.MatchPoolAudioControlSystem matchPoolAudioSystem;

	/// <summary>
	/// Picks the double-rainbow visual: 1 sends trails back and forth between the two rainbows, and
	/// 2 bursts eight trails outward from their midpoint per round. Any other value summons no
	/// trails and goes straight to clearing the board.
	/// </summary>
	[Range(1, 2)]
	public int doubleRainbowEffectType = 1;
	public override void Explode(ExplosiveTile explosionData, GridTile grid, Tile swapPair)
	{
		Explode(explosionData, grid, swapPair, _specialSetting.rainbowEnableDelay);
	}

	protected override IEnumerator Exploding(ExplosiveTile explosionData, GridTile grid, bool useDelay = true)
	{
		_gameController.ChangeGameState(GameState.ON_EXPLODE);
		explosionData.SetMatchIdleAnimation(true);

		if (useDelay)
		{
			yield return AddDelay(_specialSetting.rainbowInitialDelay);
		}

		SetParticleOn(true);
		// Every tile in the board pool with one random matchable colour is a target; the polling
		// loop below reads tiles by the same index as lines.
		TileData randomMatchable = _boardPool.GetRandomMatchable();
		List<Tile> tiles = _boardPool.GetAllTileWithTileData(randomMatchable);
		List<RainbowTrailEffect> lines = new List<RainbowTrailEffect>();
		int tileCount = tiles.Count;

		var wait = new WaitForSeconds(_specialSetting.rainbowSummonLineDelay);
		// Trails start one at a time with rainbowSummonLineDelay after each, so 5 targets at 0.1 s
		// take 0.5 s to summon. Null entries get neither a trail nor a wait.
		for (int i = 0; i < tileCount; i++)
		{
			if (tiles[i] != null)
			{
				RainbowTrailEffect line = _container.InstantiatePrefab(rainbowTrailEffectPrefab).GetComponent<RainbowTrailEffect>();
				line.transform.SetParent(this.transform, true);
				line.Summon(this.transform.position, tiles[i].transform.position);
				lines.Add(line);
				yield return wait;
			}
		}

		//Wait to all trail effect reach the destination then update the changes
		bool animationFinished = false;
		int lineCount = lines.Count;
		// Runs once per frame: animationFinished starts true and any trail still moving resets it.
		// hasChanged makes each landed trail highlight its tile only once, although the loop
		// revisits it every frame.
		do
		{
			animationFinished = true;
			for (int a = 0; a < lineCount; a++)
			{
				if (lines[a].finishAnimating)
				{
					if (!lines[a].hasChanged)
					{
						lines[a].hasChanged = true;

						if (tiles[a] != null)
						{
							tiles[a].AnimateSelected(true);
						}
					}
				}
				else
				{
					animationFinished = false;
				}
			}
			yield return null;
		} while (!animationFinished);
		yield return new WaitForSeconds(_specialSetting.rainbowNormalDelay);
		for (int a = 0; a < lines.Count; a++)
		{
			Destroy(lines[a].gameObject);
		}
		explosionData.SetMatchIdleAnimation(false);
		for (int i = 0; i < tileCount; i++)
		{
			if (tiles[i] != null)
			{
				tiles[i].AnimateSelected(false);
				tiles[i].Despawn(expData, false);
			}
		}

		yield return new WaitForSeconds(_specialSetting.rainbowAnimationEndDuration);

		explosionData.Disappear();
		grid.Despawn();
		matchPoolAudioSystem.PlayExplosiveAudio(ExplosiveType.RAINBOW);
		FinishExploding();
	}

	protected override IEnumerator ExplodingSwap(ExplosiveTile explosionData, GridTile grid, Tile swapPair, bool useDelay = true)
	{
		_gameController.ChangeGameState(GameState.ON_EXPLODE);

		explosionData.SetMatchIdleAnimation(true);

		if (useDelay)
		{
			yield return AddDelay(_specialSetting.rainbowInitialDelay);
		}

		SetParticleOn(true);
		if (swapPair is ExplosiveTile)
		{
			ExplosiveTile expt = (ExplosiveTile)swapPair;
			if (expt.ExplosiveData.explosiveType == ExplosiveType.RAINBOW)
			{
				expt.isExploded = true;
				expt.SetMatchIdleAnimation(true);

				List<RainbowTrailEffect> lines = new List<RainbowTrailEffect>();
				var waitDoubleRainbow = new WaitForSeconds(_specialSetting.doubleRainbowSummonTrailDelay);
				if (doubleRainbowEffectType == 1)
				{
					for (int i = 0; i < _specialSetting.doubleRainbowTrailCount; i++)
					{
						RainbowTrailEffect line = _container.InstantiatePrefab(rainbowTrailEffectPrefab).GetComponent<RainbowTrailEffect>();
						line.transform.SetParent(this.transform, true);
						// Even trails go from this tile to the partner and odd ones come back, so
						// 4 trails go out, back, out, back.
						if (i % 2 == 0)
						{
							line.Summon(this.transform.position, swapPair.transform.position);
						}
						else
						{
							line.Summon(swapPair.transform.position, this.transform.position);
						}
						lines.Add(line);
						yield return waitDoubleRainbow;
					}
				}
				else if (doubleRainbowEffectType == 2)
				{
					// Eight directions 45 degrees apart, turning clockwise about z from
					// Vector3.up: a=0 points up, a=2 right, a=4 down. Each round adds eight trails
					// ending 10 units from the midpoint.
					Vector3 originPos = (this.transform.position + swapPair.transform.position) / 2;
					float trailDistance = 10f;
					int directionCount = 8;
					for (int i = 0; i < _specialSetting.doubleRainbowTrailCount; i++)
					{
						for (int a = 0; a < directionCount; a++)
						{
							var dirVector = Quaternion.Euler(0f, 0f, -(360f / directionCount) * a) * Vector3.up;
							var targetPos = originPos + dirVector * trailDistance;
							RainbowTrailEffect line = _container.InstantiatePrefab(rainbowTrailEffectPrefab).GetComponent<RainbowTrailEffect>();
							line.transform.SetParent(this.transform, true);
							line.Summon(originPos, targetPos);
							lines.Add(line);
						}
						yield return waitDoubleRainbow;
					}
				}

				RainbowTrailEffect animatedLine = null;
				// Find returns null once no trail has finishAnimating false; the yield after each
				// check means at least one frame passes.
				do
				{
					animatedLine = lines.Find(x => x.finishAnimating == false);
					yield return null;
				} while (animatedLine != null);

				int lineCount = lines.Count;
				for (int a = 0; a < lines.Count; a++)
				{
					Destroy(lines[a].gameObject);
				}

				bombComboExecutedSignal.Fire(explosionData, expt, null);
				List<GridTile> affectedGrid = new List<GridTile>();
				_board.ExecuteActionOnAllGrid((obj) =>
				{
					if (obj.Equals(grid) || obj.Equals(swapPair.grid))
					{
						return;
					}
					affectedGrid.Add(obj);
				});

				WaitForSeconds waitExplosionDelay = new WaitForSeconds(_specialSetting.doubleRainbowDelayPerExplode);
				int gridCount = affectedGrid.Count;
				// Clears the board in rings around this grid, leaving out both rainbows' own
				// grids. Pass i despawns and removes every remaining grid at GetGridDistance i,
				// with a advancing only when nothing was removed, then waits
				// doubleRainbowDelayPerExplode. Pass 0 finds nothing, so a grid at distance 1 goes
				// after one wait and one at distance 3 after three; empty rings still cost a wait.
				for (int i = 0; affectedGrid.Count > 0; i++)
				{
					for(int a=0; a<affectedGrid.Count; )
					{
						if (grid.GetGridDistance(affectedGrid[a]) == i)
						{
							_board.OnDespawnedAllGrid(affectedGrid[a], expData);
							affectedGrid.RemoveAt(a);
						}
						else
						{
							a++;
						}
					}
					
					yield return waitExplosionDelay;
				}
				explosionData.SetMatchIdleAnimation(false);
				expt.SetMatchIdleAnimation(false);

				yield return new WaitForSeconds(_specialSetting.rainbowAnimationEndDuration);

				grid.Despawn();
				swapPair.grid.Despawn();

				explosionData.Disappear();
				swapPair.Disappear();
			}
			else
			{
				// Handles a partner that is an explosive but not a rainbow. The partner is put
				// first if the colour query left it out, so a trail also reaches it and it joins
				// the explosion sequence.
				List<Tile> tiles = _boardPool.GetAllTileWithTileData(swapPair.tileData, true);
				if (!tiles.Contains(swapPair))
				{
					tiles.Insert(0, swapPair);
				}
				// Decorated tiles are left out, so that trail k lands on tiles[k].
				tiles.RemoveAll(tile => tile != null && tile.HasDecoration() && !tile.Equals(swapPair));
				List<RainbowTrailEffect> lines = new List<RainbowTrailEffect>();
				int tileCount = tiles.Count;

				var wait = new WaitForSeconds(_specialSetting.rainbowSummonLineDelay);
				for (int i = 0; i < tileCount; i++)
				{
					if (tiles[i] != null)
					{
						if (!tiles[i].HasDecoration() || tiles[i].Equals(swapPair))
						{
							RainbowTrailEffect line = _container.InstantiatePrefab(rainbowTrailEffectPrefab).GetComponent<RainbowTrailEffect>();
							line.hasChanged = false;
							line.transform.SetParent(this.transform, true);
							line.Summon(this.transform.position, tiles[i].transform.position);
							lines.Add(line);
							yield return wait;
						}
					}
				}

				//Wait to all trail effect reach the destination then update the changes
				List<Tile> changedTile = new List<Tile>();
				bool animationFinished = false;
				int lineCount = lines.Count;
				do
				{
					animationFinished = true;
					for (int a = 0; a < lineCount; a++)
					{
						if (lines[a].finishAnimating)
						{
							if (!lines[a].hasChanged)
							{
								lines[a].hasChanged = true;
								
								if (tiles[a] != null)
								{
									// The partner and unmatchable tiles are not converted, but
									// they are still queued in changedTile to go off.
									if (tiles[a].Equals(swapPair) || !tiles[a].IsEntityMatchable())
									{
										changedTile.Add(tiles[a]);
										tiles[a].AnimateSelected(true);
										continue;
									}

									// Any other tile is replaced: its entity is despawned, a
									// SmartBomb from the controller for the partner marks it as
									// chosen, and it becomes a new explosive with the partner's
									// ExplosiveData and colour. Stripes get a fresh random
									// direction, so they need not match the partner's.
									if (!tiles[a].HasDecoration())
									{
										tiles[a].DespawnTileOnly();
										SmartBomb sb = _smartBombController.GetSmartBomb(expt);
										sb.SetChosenTile(tiles[a]);
										ExplosiveTile et = tiles[a].TurnToNewExplosive(expt.ExplosiveData, sb);
										et.SetColorTile(swapPair.tileData);
										if (et is StripeExplosiveTile)
											((StripeExplosiveTile)et).ReRandomDirection();
										et.AnimateSelected(true);
										et.SetToClownCreatedExplosive();
										et.FireBombSpawnedEvent();
										changedTile.Add(et);
									}
								}

							}
						}
						else
						{
							animationFinished = false;
						}
					}
					yield return null;
				} while (!animationFinished);
				yield return new WaitForSeconds(_specialSetting.delayRainbowChangeToExplosive);
				lineCount = lines.Count;
				for (int a = 0; a < lines.Count; a++)
				{
					Destroy(lines[a].gameObject);
				}
				WaitForSeconds waitExplodeDelay = new WaitForSeconds(_specialSetting.delayRainbowExplosiveSequence);
				explosionData.SetMatchIdleAnimation(false);
				int changeCount = changedTile.Count;
				// Queued tiles go off one at a time, roughly in the order their trails landed,
				// delayRainbowExplosiveSequence apart; any tile whose isExploded is already set is
				// skipped without a wait.
				for (int i = 0; i < changeCount; i++)
				{
					if (changedTile[i].isExploded)
						continue;
					changedTile[i].AnimateSelected(false);
					changedTile[i].Despawn(null, false);

					yield return waitExplodeDelay;
				}
				yield return new WaitForSeconds(_specialSetting.rainbowAnimationEndDuration);

				explosionData.Disappear();
				grid.Despawn();
			}
		}
		else
		{
			// Handles a plain-tile partner: works as in Exploding, but the colour is the
			// partner's.
			List<Tile> tiles = _boardPool.GetAllTileWithTileData(swapPair.tileData, false);
			List<RainbowTrailEffect> lines = new List<RainbowTrailEffect>();
			int tileCount = tiles.Count;
			
			var wait = new WaitForSeconds(_specialSetting.rainbowSummonLineDelay);
			for (int i = 0; i < tileCount; i++)
			{
				if (tiles[i] != null)
				{
					RainbowTrailEffect line = _container.InstantiatePrefab(rainbowTrailEffectPrefab).GetComponent<RainbowTrailEffect>();
					line.transform.SetParent(this.transform, true);
					line.Summon(this.transform.position, tiles[i].transform.position);
					lines.Add(line);
					yield return wait;
				}
			}

			//Wait to all trail effect reach the destination then update the changes
			bool animationFinished = false;
			int lineCount = lines.Count;
			do
			{
				animationFinished = true;
				for (int a = 0; a < lineCount; a++)
				{
					if (lines[a].finishAnimating)
					{
						if (!lines[a].hasChanged)
						{
							lines[a].hasChanged = true;
							
							if(tiles[a] != null)
							{
								tiles[a].AnimateSelected(true);
							}
						}
					}
					else
					{
						animationFinished = false;
					}
				}
				yield return null;
			} while (!animationFinished);
			yield return new WaitForSeconds(_specialSetting.rainbowNormalDelay);
			lineCount = lines.Count;
			for (int a = 0; a < lines.Count; a++)
			{
				Destroy(lines[a].gameObject);
			}

			// Tiles chosen by pending smart bombs are taken off the list so they are not despawned
			// here, and those bombs are recreated. tileCount is read again below because the list
			// may have shrunk.
			int pendingBombCount = _solutionCheckerSystem.pendingSmartBombList.Count;
			if (pendingBombCount > 0)
			{
				for (int a = 0; a < pendingBombCount; a++)
				{
					if (_solutionCheckerSystem.pendingSmartBombList[a].chosenTile != null && tiles.Contains(_solutionCheckerSystem.pendingSmartBombList[a].chosenTile))
					{
						tiles.Remove(_solutionCheckerSystem.pendingSmartBombList[a].chosenTile);
					}
				}
				_solutionCheckerSystem.RecreatePendingSmartBomb();
			}

			explosionData.SetMatchIdleAnimation(false);
			tileCount = tiles.Count;
			for (int i = 0; i < tileCount; i++)
			{
				tiles[i].AnimateSelected(false);
				tiles[i].Despawn(expData, false);
			}

			yield return new WaitForSeconds(_specialSetting.rainbowAnimationEndDuration);

			explosionData.Disappear();
			grid.Despawn();
			matchPoolAudioSystem.PlayExplosiveAudio(ExplosiveType.RAINBOW);
		}
		// Reached by every branch, so all swap paths end the same way.
		FinishExploding();
	}
	
}
