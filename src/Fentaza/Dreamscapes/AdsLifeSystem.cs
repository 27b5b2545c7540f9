/*
 * Turns each rewarded-ads entry in the economy config into a LifeModel registered with LifeSystem
 * under that entry's ID, so watch attempts are counted, capped and restored over a cooldown the
 * way lives are. Initialize does the registration once Zenject has injected the fields, and
 * ReplenishAds later walks the same IDs to refill each model. Counts and timestamps are stored in
 * player state through PlayerStateDataMutator, and the reactive properties only mirror them.
 */
using UnityEngine;
using Zenject;

namespace Fentaza.Dreamscapes
{
	public class AdsLifeSystem : IInitializable
	{
		[Inject] private GameEconomyConfig gameEconomyConfig;
		[Inject] private GameConfigGetter gameConfigGetter;

		[Inject] private LifeSystem lifeSystem;
		[Inject] private PlayerStateDataMutator playerStateDataMutator;

		public void Initialize()
		{
			RegisterAdsLifeModel();
		}

		//RegisterModel
		public void RegisterAdsLifeModel()
		{
			var count = gameEconomyConfig.RewardedAdsCurrencyConstant.Count;

			for (int i = 0; i < count; i++)
			{
				var id = (string)gameEconomyConfig.RewardedAdsCurrencyConstant[i].ID;
				var rewardedAdsMaxWatch = (int)gameConfigGetter.GameConfig_RewardedAds_GetMaxWatch(id).Value;

				var tryCountProperty = new ObscuredIntReactiveProperty(playerStateDataMutator.GetWatchRewardAdsTryCount(id));
				var timestampProperty = new ObscuredDoubleReactiveProperty(playerStateDataMutator.GetWatchRewardAdsLastChanged(id));

				// With a max watch of 5, the model gets a cap of 5, a restore rate of 1 and a
				// demand threshold of 4.
				var coldAdsModel = new LifeModel(
				tryCountProperty,
				timestampProperty)
				.WithConstant(
				rewardedAdsMaxWatch,
				cooldownSec: (int)gameConfigGetter.GameConfig_RewardedAds_GetCooldown(id).Value,
				restoreRate: 1,
				demandThreshold: rewardedAdsMaxWatch - 1
				)
				.WithSaveAction(
				(x, val) =>
				{
					playerStateDataMutator.SetWatchRewardAdsTryCount(x, val);
					// Reads the stored value back instead of assigning val, so the property
					// matches what player state holds.
					tryCountProperty.Value = playerStateDataMutator.GetWatchRewardAdsTryCount(x);
				},
				(x, val) =>
				{
					playerStateDataMutator.AddWatchRewardAdsTryCount(x, val);
					tryCountProperty.Value = playerStateDataMutator.GetWatchRewardAdsTryCount(x);
				},
				(x, val) =>
				{
					playerStateDataMutator.SetWatchRewardAdsLastChanged(x, val);
					timestampProperty.Value = playerStateDataMutator.GetWatchRewardAdsLastChanged(x);
				}
				);

				lifeSystem.RegisterLifeModel(id, coldAdsModel);
			}
		}

		public void ReplenishAds()
		{
			var count = gameEconomyConfig.RewardedAdsCurrencyConstant.Count;

			for (int i = 0; i < count; i++)
			{
				var id = (string)gameEconomyConfig.RewardedAdsCurrencyConstant[i].ID;
				lifeSystem.ReplenishLife(id);
			}
		}
	}
}
