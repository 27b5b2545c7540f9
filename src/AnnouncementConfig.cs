/*
 * Plain fields that AnnouncementConfigUtil fills from the Announcement/Config text resource
 * through JsonConvert.
 */
using Newtonsoft.Json;

public class AnnouncementConfig
{
    public string rootURL;
    public string activeEnvironment;
    public string bucketName;
    public bool isUsingEncryption;
    public string manifestURL;
    public string rawDataURL;
}
