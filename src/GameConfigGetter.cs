/*
 * Reads single values from the injected GameEconomyConfig. Booster and misc values come straight
 * from their rows. Play-on offers are picked from a list by loss count, clamped to its bounds.
 * Rewarded-ads limits are looked up per currency id, with a shared helper doing the lookup.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using Fentaza.Dreamscapes;
using Zenject;

/// <summary>
/// Typed reads of the economy config rows. A rewarded-ads value of a currency the config lacks is
/// null.
/// </summary>
public class GameConfigGetter
{
    [Inject] private GameEconomyConfig gameEconomyConfig;

    public ObscuredInt? GameConfig_Booster_GetShovelCoinCost() { return gameEconomyConfig.boostersRow.shovelCoinCost; }
    public ObscuredInt? GameConfig_Booster_GetShovelStripeCoinCost() { return gameEconomyConfig.boostersRow.shovelStripeCoinCost; }
    public ObscuredInt? GameConfig_Booster_GetShovelAreaCoinCost() { return gameEconomyConfig.boostersRow.shovelAreaCoinCost; }
    public ObscuredInt? GameConfig_Booster_GetBooster1CoinCost() { return gameEconomyConfig.boostersRow.booster1CoinCost; }
    public ObscuredInt? GameConfig_Booster_GetBooster2CoinCost() { return gameEconomyConfig.boostersRow.booster2CoinCost; }
    public ObscuredInt? GameConfig_Booster_GetBooster3CoinCost() { return gameEconomyConfig.boostersRow.booster3CoinCost; }
    public ObscuredInt? GameConfig_Booster_GetBoosterAmountPurchase() { return gameEconomyConfig.boostersRow.boosterAmountPerPurchase; }
    public ObscuredInt? GameConfig_Misc_GetCoinChangeDecor() { return gameEconomyConfig.miscRow.coinChangeDecor; }
    public ObscuredInt? GameConfig_Misc_GetTimeOutOperationDuration() { return gameEconomyConfig.miscRow.timeOutOperationDuration; }

    /// <summary>
    /// The play-on offer after loseCount losses of the level (the first row after the first); the rewarded-ads
    /// offer when useAds is set.
    /// </summary>
    public PlayOnRewardData GameConfig_PlayOn_GetPlayOnRewardData(int loseCount, bool useAds = false)
    {
        if (useAds)
        {
            // The ads offer ignores loseCount.
            return gameEconomyConfig.rewardedAdsPlayOnRow.adsPlayOnRewardData;
        }
        var rows = gameEconomyConfig.playOnRewardData;
        // The index is loseCount − 1, clamped to the list. With 3 rows: loseCount 1 gives row 0, 2
        // gives row 1, 5 gives row 2, and 0 gives row 0. The list needs at least one row.
        return rows[System.Math.Max(0, System.Math.Min(loseCount - 1, rows.Count - 1))];
    }

    public ObscuredInt? GameConfig_RewardedAds_GetMaxWatch(string currencyId)
    {
        RewardedAdsCurrencyRow row = RewardedAdsCurrency(currencyId);
        // Null when the config has no row for this currency.
        return row == null ? (ObscuredInt?)null : row.maxWatch;
    }

    public ObscuredInt? GameConfig_RewardedAds_GetCooldown(string currencyId)
    {
        RewardedAdsCurrencyRow row = RewardedAdsCurrency(currencyId);
        // Same lookup as GetMaxWatch, and also null when no row exists for this currency.
        return row == null ? (ObscuredInt?)null : row.cooldownSeconds;
    }

    private RewardedAdsCurrencyRow RewardedAdsCurrency(string currencyId)
    {
        // Returns the first row whose ID equals currencyId, or null if none does.
        return gameEconomyConfig.RewardedAdsCurrencyConstant.Find(row => row.ID == currencyId);
    }
}
