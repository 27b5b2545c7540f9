/*
 * Payload for WIN_LEVEL_REWARD actions: win-level tiers plus an expiry date compared with
 * DateTime.Now.
 */
using Fentaza.Dreamscapes;
using System.Collections.Generic;
using System;

public class WinLevelRewardActionData : ActionData
{
    public int TopWinLevel
    {
        // Reads the last list entry rather than the largest count, so it is the top level only
        // when the tiers are stored in ascending order; a null or empty list gives 0.
        get { return winCountRewardData != null && winCountRewardData.Count > 0 ? winCountRewardData[winCountRewardData.Count - 1].winLevelCount : 0; }
    }

    public DateTime expiryDate;
    public List<WinLevelRewardData> winCountRewardData;

    public bool IsDateValid()
    {
        return GetRemaningTime().TotalSeconds > 0;
    }

    public TimeSpan GetRemaningTime()
    {
        return expiryDate.Subtract(DateTime.Now);
    }
}
