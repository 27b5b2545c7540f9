/*
 * Parses one announcement JSON string into an id, per-language title, message and image URL
 * tokens, and a typed action. The constructor reads each field once and passes the "action" object
 * to CreateAction, which picks the ActionData subclass from its "type" string. The localized
 * getters later index the stored tokens by language code and fall back to DEFAULT_LANGUAGE_CODE
 * when no code is given.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public class Announcement
{
    /// <summary>
    /// LocalAnnouncement also reads this field, so changing it changes the fallback language of
    /// both classes.
    /// </summary>
    protected static string DEFAULT_LANGUAGE_CODE = "en";

    protected string Id;
    /// <summary>
    /// Kept as raw tokens so the language lookup happens on each call; each token is read as an
    /// object keyed by language code, such as {"en": "..."}.
    /// </summary>
    protected JToken title;
    protected JToken message;
    protected JToken imageURL;
    protected AnnouncementAction action;

    /// <summary>
    /// The JSON must contain "id" and an "action" object with a "type"; a missing key gives a null
    /// token, and the call made on it then throws.
    /// </summary>
    public Announcement(string json)
    {
        JObject jsonObject = JObject.Parse(json);

        this.Id = jsonObject["id"].ToObject<string>();
        this.title = jsonObject["title"];
        this.message = jsonObject["message"];
        this.imageURL = jsonObject["imageURL"];
        this.action = CreateAction(jsonObject["action"]);
    }

    /// <summary>
    /// A "type" that matches no case falls through the switch, so the action keeps the type string
    /// but its actionData stays null.
    /// </summary>
    private AnnouncementAction CreateAction(JToken actionJtoken)
    {
        string type = actionJtoken["type"].ToObject<string>();
        ActionData actionData = null;

        switch (type)
        {
            case AnnouncementAction.REDIRECT_URL:
                actionData = actionJtoken["actionData"].ToObject<RedirectActionData>();
                break;
            case AnnouncementAction.OPEN_IAP:
                actionData = actionJtoken["actionData"].ToObject<OpenIAPActionData>();
                break;
            case AnnouncementAction.GET_REWARD:
                actionData = actionJtoken["actionData"].ToObject<GetRewardActionData>();
                break;
            case AnnouncementAction.PERIODIC_CHALLENGE:
                actionData = actionJtoken["actionData"].ToObject<PeriodicChallengeActionData>();
                break;
            case AnnouncementAction.WIN_STREAK_REWARD:
                actionData = actionJtoken["actionData"].ToObject<WinStreakRewardActionData>();
                break;
            case AnnouncementAction.WIN_LEVEL_REWARD:
                actionData = actionJtoken["actionData"].ToObject<WinLevelRewardActionData>();
                break;
        }
        return new AnnouncementAction() { type = type, actionData = actionData };
    }

    public string GetId()
    {
        return Id;
    }

    /// <summary>
    /// Example: GetLocalizedTitle() and GetLocalizedTitle("") both read title["en"];
    /// GetLocalizedTitle("th") reads title["th"], so that key must be present.
    /// </summary>
    public string GetLocalizedTitle(string activeLanguageCode = "")
    {
        string languageToUse = String.IsNullOrEmpty(activeLanguageCode) ? DEFAULT_LANGUAGE_CODE : activeLanguageCode;
        return title[languageToUse].ToObject<string>();
    }

    public string GetLocalizedMessage(string activeLanguageCode = "")
    {
        string languageToUse = String.IsNullOrEmpty(activeLanguageCode) ? DEFAULT_LANGUAGE_CODE : activeLanguageCode;
        return message[languageToUse].ToObject<string>();
    }

    public string GetLocalizedImageURL(string activeLanguageCode = "")
    {
        string languageToUse = String.IsNullOrEmpty(activeLanguageCode) ? DEFAULT_LANGUAGE_CODE : activeLanguageCode;
        return imageURL[languageToUse].ToObject<string>();
    }

    public ActiveDate GetActiveDate()
    {
        return new ActiveDate();
    }

    public AnnouncementAction GetAction()
    {
        return action;
    }

    public override string ToString()
    {
        string text =
        @"
            -----------
            ID = {0}
            Title = {1}
            Message = {2},
            ImageURL = {3},
            Action = {4}
            -----------
        ";
        // Always uses the default language, so this text needs "en" entries in all three localized
        // tokens.
        return string.Format(text, GetId(), GetLocalizedTitle(), GetLocalizedMessage(), GetLocalizedImageURL(), GetAction());
    }
}
