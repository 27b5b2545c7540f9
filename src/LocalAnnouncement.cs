/*
 * Announcement that also reads an optional per-language "imageLocalPath" token from the same JSON.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public class LocalAnnouncement : Announcement
{
    protected JToken imageLocalPath;

    public LocalAnnouncement(string json) : base(json)
    {

        // The base constructor does not keep its parsed object, so the JSON string is parsed a
        // second time here.
        JObject jsonObject = JObject.Parse(json);
        this.imageLocalPath = jsonObject["imageLocalPath"];
    }

    /// <summary>
    /// Null when the announcement has no local image paths or none for the language.
    /// </summary>
    public string GetLocalizedImageLocalPath(string activeLanguageCode = "")
    {
        string languageToUse = String.IsNullOrEmpty(activeLanguageCode) ? DEFAULT_LANGUAGE_CODE : activeLanguageCode;
        JToken path = imageLocalPath != null ? imageLocalPath[languageToUse] : null;
        return path != null ? path.ToObject<string>() : null;
    }

    public override string ToString()
    {
        string superText = base.ToString();
        string text =
        @"localImagePath = {0}";
        string thisClassText = string.Format(text, GetLocalizedImageLocalPath());
        return superText + thisClassText;
    }
}
