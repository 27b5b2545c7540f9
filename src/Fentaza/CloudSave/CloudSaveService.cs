using System;
using System.Collections.Generic;
using PlayFab;
using PlayFab.ClientModels;

namespace Fentaza.CloudSave
{
    /// <summary>
    /// Cloud save over the player's data on the game server: SaveToCloud writes the value under
    /// its key, replacing the one saved before, and reports the server's answer to the callback.
    /// </summary>
    public class CloudSaveService : ICloudSaveService
    {
        public void SaveToCloud(string key, string data, Action<ICloudSaveResult<string>> callback)
        {
            var request = new UpdateUserDataRequest
            {
                Data = new Dictionary<string, string> { { key, data } }
            };

            PlayFabClientAPI.UpdateUserData(request,
                result => callback(new CloudSaveResult(true, null)),
                error => callback(new CloudSaveResult(false, error.ErrorMessage)));
        }

        private class CloudSaveResult : ICloudSaveResult<string>
        {
            public bool IsSuccess { get; private set; }

            public string ErrorMessage { get; private set; }

            public CloudSaveResult(bool isSuccess, string errorMessage)
            {
                IsSuccess = isSuccess;
                ErrorMessage = errorMessage;
            }
        }
    }
}
