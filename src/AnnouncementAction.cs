/*
 * Pairs an announcement action's type string with its parsed payload; the constants are the exact
 * values that Announcement.CreateAction compares against "type".
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public class AnnouncementAction
{
    public const string REDIRECT_URL = "REDIRECT_URL";
    public const string OPEN_IAP = "OPEN_IAP";
    public const string GET_REWARD = "GET_REWARD";
    public const string PERIODIC_CHALLENGE = "PERIODIC_CHALLENGE";
    public const string WIN_STREAK_REWARD = "WIN_STREAK_REWARD";
    public const string WIN_LEVEL_REWARD = "WIN_LEVEL_REWARD";

    public string type;
    /// <summary>
    /// Holds the subclass chosen for the type, or null when the type matched no constant.
    /// </summary>
    public ActionData actionData;

    public override string ToString()
    {
        string text =
        @"
            |- type: {0}
            |- actionData: {1}
        ";
        return string.Format(text, type, actionData);
    }
}
