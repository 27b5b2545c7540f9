// Stand-in for the PlayFab client SDK (the game server): PlayFabClientAPI, answered by a server held in memory for this run.
using System;
using System.Collections.Generic;
using PlayFab.ClientModels;

namespace PlayFab
{
    /// <summary>
    /// The client calls the game makes. The server keeps what was sent to it in this run (the player's data by key, the
    /// player's statistics by name) and answers at once through the result or the error callback.
    /// </summary>
    public static partial class PlayFabClientAPI
    {
        static readonly Dictionary<string, string> userData = new Dictionary<string, string>();
        static readonly Dictionary<string, int> statistics = new Dictionary<string, int>();
        static uint dataVersion;

        /// <summary>Stores each key's value (a null value deletes the key); the result has the data's new version.</summary>
        public static void UpdateUserData(UpdateUserDataRequest request, Action<UpdateUserDataResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            if (request == null || request.Data == null || request.Data.Count == 0)
            {
                errorCallback?.Invoke(new PlayFabError { ErrorMessage = "Invalid input parameters: Data is empty" });
                return;
            }
            foreach (KeyValuePair<string, string> pair in request.Data)
            {
                if (pair.Value == null) userData.Remove(pair.Key);
                else userData[pair.Key] = pair.Value;
            }
            dataVersion++;
            resultCallback?.Invoke(new UpdateUserDataResult { DataVersion = dataVersion });
        }

        /// <summary>Sets each named statistic to its value.</summary>
        public static void UpdatePlayerStatistics(UpdatePlayerStatisticsRequest request, Action<UpdatePlayerStatisticsResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            if (request == null || request.Statistics == null || request.Statistics.Count == 0)
            {
                errorCallback?.Invoke(new PlayFabError { ErrorMessage = "Invalid input parameters: Statistics is empty" });
                return;
            }
            foreach (StatisticUpdate update in request.Statistics)
            {
                if (string.IsNullOrEmpty(update.StatisticName))
                {
                    errorCallback?.Invoke(new PlayFabError { ErrorMessage = "Invalid input parameters: StatisticName is empty" });
                    return;
                }
            }
            foreach (StatisticUpdate update in request.Statistics)
                statistics[update.StatisticName] = update.Value;
            resultCallback?.Invoke(new UpdatePlayerStatisticsResult());
        }
    }
}
