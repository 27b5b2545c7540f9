using System.Collections.Generic;
using Zenject;

namespace Fentaza.Dreamscapes {
		/// <summary>
		/// This module is a Core contract which controls
		/// everything on the MatchThree scene relating to
		/// the modular stuff.
		/// </summary>
		public class MatchThreeSignal {

				public class ReshuffleBeginSignal : Signal<ReshuffleBeginSignal> {}

				public class ReshuffleEndSignal : Signal<ReshuffleEndSignal> {}

				public class PlayerFirstMoveSignal : Signal<PlayerFirstMoveSignal> {}

				public class PlayerLoseSignal : Signal<PlayerLoseSignal>{}

				/// <summary>
				/// Carries the reason play ended, so listeners can tell a win or loss apart from
				/// the player quitting or taking a play-on.
				/// </summary>
				public class EndPlaySignal : Signal<EndPlaySignal, EndPlaySignal.EndPlaySource> {
						public enum EndPlaySource {
								WIN, LOSE, SURRENDER_PLAY_ON, QUIT, QUIT_NO_MOVE
						}
				}

				public class UseBoosterRvSignal : Signal<UseBoosterRvSignal, bool> {}

				/// <summary>
				/// This signal dispatched when fifth move bonus moves is given by the board.
				/// </summary>
				public class AddBonusMoveSignal : Signal<AddBonusMoveSignal, AnalyticsConst.AddBonusMoveSource, int> {}

				/// <summary>
				/// This signal is dispatched when player execute bomb combo.
				/// Need to pass 2 bomb and also the grid tile that was explode 2 bomb
				/// </summary>
				public class BombComboExecutedSignal : Signal<BombComboExecutedSignal, ExplosiveTile, ExplosiveTile, GridTile> {}

				/// <summary>
				/// This signal causes the GoalUi to refresh its buttons by taking
				/// a goalProgress.
				/// </summary>
				public class GoalRefreshSignal : Signal<GoalRefreshSignal, AbstractAssetData> {}

				/// <summary>
				/// This signal is dispatched when a bonus coin is spawned in a tile
				/// </summary>
				public class BonusCoinSpawnedSignal : Signal<BonusCoinSpawnedSignal, int, UnityEngine.Transform> {}

				/// <summary>
				/// This signal is dispatched when all abilities of a bomb is garbage collected.
				/// </summary>
				public class BombDespawnedSignal : Signal<BombDespawnedSignal, AnalyticsConst.BombType, AnalyticsConst.BombSource> {}

				/// <summary>
				/// Dispatched when a tile despawned
				/// </summary>
				public class TileDespawnedSignal : Signal<TileDespawnedSignal, Tile, TileEntityData> {}

				public class TileGatherSignal : Signal<TileGatherSignal, Tile> {}

				/// <summary>
				/// Dispatched when a tile is spawnedd
				/// </summary>
				public class ExplosiveTileSpawnedSignal : Signal<ExplosiveTileSpawnedSignal, Tile> {}

				public class TilePickedSignal : Signal<TilePickedSignal, Tile, bool> { }

				public class PlayOnSelectedSignal : Signal<PlayOnSelectedSignal, AnalyticsConst.PlayOnSelection> { }

				public class TileSpawnedSignal: Signal<TileSpawnedSignal, Tile> {}

				public class PlayOnTriggerSignal: Signal<PlayOnTriggerSignal> {}

				/// <summary>
				/// Sends the tile and two ints; the order of the ints is fixed by whoever fires the
				/// signal, so listeners must read them in that same order.
				/// </summary>
				public class TileHpChangedSignal: Signal<TileHpChangedSignal, Tile, int, int> {}

				public class TileDecorationDespawnedSignal : Signal<TileDecorationDespawnedSignal, Tile> {}

				public class EntityDespawnedSignal : Signal<EntityDespawnedSignal, EntityBehaviour> {}

				public class SugarRushBeginSignal : Signal<SugarRushBeginSignal> {}

				public class SugarRushEndSignal : Signal<SugarRushEndSignal> {}

				public class HammerSuggestionSignal : Signal<HammerSuggestionSignal, bool> {}

				public class InitBoosterSpawnedSignal : Signal<InitBoosterSpawnedSignal, List<ExplosiveTile>> {}

				public class MatchThreeObjectDespawnedSignal : Signal<MatchThreeObjectDespawnedSignal, AbstractAssetData> {}

				public class BombSpawnedSignal : Signal<BombSpawnedSignal, AnalyticsConst.BombType, AnalyticsConst.BombSource> {}

				public class BuyPlayOnSignal: Signal<BuyPlayOnSignal> {}

				public class MatchThreeTutorialSequenceStartSignal: Signal<MatchThreeTutorialSequenceStartSignal, LeveledTutorialSequenceData> { }

				public class MatchThreeTutorialSequenceFinishedSignal : Signal<MatchThreeTutorialSequenceFinishedSignal, LeveledTutorialSequenceData> { }

				public class AdviceBoosterTriggeredSignal: Signal<AdviceBoosterTriggeredSignal> {}

				/// <summary>
				/// The order of these two arguments is fixed by the declaration, and listeners must
				/// take them in that order.
				/// </summary>
				public class AdviceBoosterResponseSignal: Signal<AdviceBoosterResponseSignal, /*boolean is whether booster is used or not*/ bool, AdviceType> {}
		}
}
