using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// The economy rows: life, coins and misc limits, booster prices, gameplay rewards and the
    /// rewarded-ads currencies. Each row starts with its built-in defaults.
    /// </summary>
    [Serializable]
    [DataContract]
    public class GameEconomyConfig
    {
        [DataMember]
        public MiscRow miscRow;

        [DataMember]
        public BoostersRow boostersRow;

        [DataMember]
        public GameplayRow gameplayRow;

        [DataMember]
        public List<RewardedAdsCurrencyRow> RewardedAdsCurrencyConstant;

        public GameEconomyConfig()
        {
            miscRow = new MiscRow();
            boostersRow = new BoostersRow();
            gameplayRow = new GameplayRow();
            RewardedAdsCurrencyConstant = new List<RewardedAdsCurrencyRow>();
        }
    }
}
