/*
 * Payload for WIN_STREAK_REWARD actions; the expiry date is compared with DateTime.Now as stored,
 * without ToLocalTime.
 */
using System.Collections.Generic;
using Fentaza.Dreamscapes;
using System;

public class WinStreakRewardActionData : ActionData
{
    public DateTime expiryDate;
    public List<WinStreakRewardData> winStreakData;

    public bool IsDateValid()
    {
        return (GetRemaningTime().TotalSeconds > 0);
    }

    public TimeSpan GetRemaningTime()
    {
        return expiryDate.Subtract(DateTime.Now);
    }
}
