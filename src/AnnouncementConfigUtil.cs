/*
 * Builds announcement URLs from a config that is loaded once from Resources and then cached in
 * _config; every public member reads the lazy config property, so the first access triggers the
 * load.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Zenject;

public class AnnouncementConfigUtil
{
    private AnnouncementConfig _config;

    #region Built-in

    private AnnouncementConfig config
    {
        get
        {
            if(_config == null)
            {
                string jsonTextData = Resources.Load<TextAsset>("Announcement/Config").text;
                _config = JsonConvert.DeserializeObject<AnnouncementConfig>(jsonTextData);
            }

            return _config;
        }
    }

    private string RootURL
    {
        // Example: rootURL "r", activeEnvironment "e" and bucketName "b" give "r/e/b/", and
        // callers append directly after that trailing slash.
        get { return string.Format("{0}/{1}/{2}/", config.rootURL, config.activeEnvironment, config.bucketName); }
    }
    #endregion

    public bool IsUsingEncryption
    {
        get { return config.isUsingEncryption; }
    }

    public string ManifestURL
    {
        get { return RootURL + config.manifestURL; }
    }

    public string GetRawDataURL(string announcementId)
    {
        // Continuing the example with rawDataURL "raw" and id "42", this yields
        // "r/e/b/raw/42.json".
        return string.Format("{0}{1}/{2}.json", RootURL, config.rawDataURL, announcementId);
    }
}
