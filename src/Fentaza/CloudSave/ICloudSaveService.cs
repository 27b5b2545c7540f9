using System;

namespace Fentaza.CloudSave
{
    /// <summary>
    /// Keeps the player's save on the game server, one value per key.
    /// </summary>
    public interface ICloudSaveService
    {
        void SaveToCloud(string key, string data, Action<ICloudSaveResult<string>> callback);
    }
}
