/*
 * Payload for PERIODIC_CHALLENGE actions: challenge data, an expiry date and three image URLs,
 * plus helpers that compare the expiry against the local clock.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using Fentaza.Dreamscapes;

public class PeriodicChallengeActionData : ActionData
{

    public PeriodicChallengeData periodicChallengeData;

    public DateTime expiryDate;

    public string startImageURL;

    public string endImageURL;

    public string expiryImageURL;

    public DateTime ExpiryDate
    {
        // ToLocalTime treats an Unspecified-kind date as UTC and leaves a Local one unchanged, so
        // the stored value is read as UTC unless it is marked Local.
        get { return expiryDate.ToLocalTime(); }
    }

    public override string ToString()
    {
        string text =
        @"
            periodicChallengeData: {0}
            expiryDate: {1}
        ";
        return string.Format(text, periodicChallengeData, expiryDate);
    }

    public bool IsDateValid()
    {
        // Already false at the exact moment of expiry.
        return GetRemaningTime().TotalSeconds > 0;
    }

    public TimeSpan GetRemaningTime()
    {
        return ExpiryDate.Subtract(DateTime.Now);
    }
}
