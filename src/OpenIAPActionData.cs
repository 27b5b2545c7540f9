/*
 * Payload for OPEN_IAP actions, which Newtonsoft.Json fills from the announcement's "actionData"
 * object; its rewards are GenericReward entries.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using Fentaza.Dreamscapes;

public class OpenIAPActionData : ActionData
{
    public string iapBundleName;
    public float encounterTime;
    public int widgetID;
    public int maximumTransactionCount;
    public DateTime expiryDate;
    public List<GenericReward> rewards;

    public override string ToString()
    {
        string text =
        @"
            iapBundleName: {0}
            widgetID: {1}
            encounterTime: {2}
            maximumTransactionCount: {3}
            expiryDate: {4}
r			rewards: {5}
        ";
        // Arguments follow the placeholder numbers, so widgetID prints before encounterTime even
        // though the fields are declared the other way round.
        return string.Format(text, iapBundleName, widgetID, encounterTime, maximumTransactionCount, expiryDate, rewards);
    }
}
