/*
 * Payload for GET_REWARD actions: an array of RewardModel entries.
 */
using Newtonsoft.Json;
using Fentaza.Dreamscapes;


public class GetRewardActionData : ActionData
{
    public RewardModel[] rewards;

    public override string ToString()
    {
        string text =
        @"
            rewards: {0}
        ";
        // The object cast passes the whole array as {0}; uncast, it would bind as the params
        // array.
        return string.Format(text, (object)rewards);
    }
}
