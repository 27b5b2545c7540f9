using System;
using System.Collections.Generic;
using Zenject;

namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// Keeps named life counters (LifeModel) and brings each up to date with the time passed when
    /// it is read. The player's own lives are registered under string.Empty, from the player state
    /// and the economy config; that counter also has unlimited-life time, during which a loss
    /// costs no life. Times are unix seconds, from DateTimeUtility's clock; each frame brings every
    /// counter up to date.
    /// </summary>
    public class LifeSystem : IInitializable, ITickable
    {
        public const string PlayerLifeId = "";

        [Inject] private PlayerStateData playerStateData;
        [Inject] private PlayerStateDataMutator playerStateDataMutator;
        [Inject] private GameEconomyConfig gameEconomyConfig;

        private readonly Dictionary<string, LifeModel> lifeModels = new Dictionary<string, LifeModel>();

        public void Initialize()
        {
            int maximum = gameEconomyConfig.miscRow.lifeMaximum;
            RegisterLifeModel(PlayerLifeId, new LifeModel(playerStateData.life, playerStateData.lifeLastChanged)
                .WithConstant(maximum, gameEconomyConfig.miscRow.lifeRefreshSeconds, restoreRate: 1, demandThreshold: maximum)
                .WithSaveAction((id, val) => playerStateDataMutator.SetLife(val), (id, val) => playerStateDataMutator.AddLife(val), null));
        }

        public void Tick()
        {
            foreach (LifeModel model in lifeModels.Values)
            {
                Restore(model);
            }
        }

        /// <summary>
        /// A model registered again under the same id replaces the earlier one.
        /// </summary>
        public void RegisterLifeModel(string lifeId, LifeModel lifeModel)
        {
            lifeModel.Id = lifeId;
            lifeModels[lifeId] = lifeModel;
        }

        public int CurrentLife(string lifeId)
        {
            LifeModel model = lifeModels[lifeId];
            Restore(model);
            return model.Count.Value;
        }

        public double LifeLastChanged(string lifeId)
        {
            return lifeModels[lifeId].LastChanged.Value;
        }

        /// <summary>
        /// Spends lives, never below zero. The cooldown starts when the spending begins at or above
        /// the demand threshold, or always when restartCooldown is set.
        /// </summary>
        public void DecreaseLife(string lifeId, int amount, bool restartCooldown)
        {
            LifeModel model = lifeModels[lifeId];
            Restore(model);
            if (lifeId == PlayerLifeId && UnlimitedLifeRemaining() > 0)
            {
                return;
            }
            int before = model.Count.Value;
            model.SetCount(Math.Max(0, before - amount));
            if (restartCooldown || before >= model.DemandThreshold)
            {
                model.SetLastChanged(Now());
            }
        }

        /// <summary>
        /// Fills the counter to its maximum at once.
        /// </summary>
        public void ReplenishLife(string lifeId)
        {
            LifeModel model = lifeModels[lifeId];
            model.SetCount(model.MaxCount);
            model.SetLastChanged(Now());
        }

        /// <summary>
        /// Adds to the unlimited-life time left, which runs down from its last update.
        /// </summary>
        public void AddUnlimitedLifeRemainingTime(string lifeId, double seconds)
        {
            playerStateData.unlimitedLifeRemainingTime.Value = UnlimitedLifeRemaining() + seconds;
            playerStateData.unlimitedLifeLastUpdate.Value = Now();
        }

        private double UnlimitedLifeRemaining()
        {
            double left = playerStateData.unlimitedLifeRemainingTime.Value - (Now() - playerStateData.unlimitedLifeLastUpdate.Value);
            return Math.Max(0, left);
        }

        /// <summary>
        /// Gives back restoreRate for each whole cooldown passed since the last change, up to the
        /// maximum; the part of a cooldown already passed counts towards the next life.
        /// </summary>
        private void Restore(LifeModel model)
        {
            if (model.CooldownSeconds <= 0 || model.Count.Value >= model.MaxCount)
            {
                return;
            }
            int periods = (int)((Now() - model.LastChanged.Value) / model.CooldownSeconds);
            if (periods <= 0)
            {
                return;
            }
            int restored = Math.Min(model.MaxCount, model.Count.Value + periods * model.RestoreRate);
            model.SetCount(restored);
            model.SetLastChanged(restored >= model.MaxCount ? Now() : model.LastChanged.Value + periods * model.CooldownSeconds);
        }

        private static double Now()
        {
            return DateTimeUtility.GetUnixTimestampNow();
        }
    }
}
