/*
 * Flattens an Announcement into the fields the announcement view needs, choosing a local resource
 * path or a remote image URL by the announcement's concrete type.
 */
using Fentaza.Dreamscapes;
using UnityEngine;

public class AnnouncementViewModelData {
    public string ID;
    public ActionData actionData;
    public string spriteAnnouncementURL;
    public bool isLocal;

    public AnnouncementViewModelData(Announcement announcementData) {
        // A null announcement leaves every field at its default: null ID, action and URL, and
        // isLocal false.
        if (announcementData != null) {
            // Only the first two characters are used, so "en-US" becomes "en"; GetLanguage must
            // return at least two characters.
            string language = LocalizationWrapper.GetLanguage().Substring(0, 2);
            ID = announcementData.GetId();
            actionData = announcementData.GetAction().actionData;

            if (announcementData is LocalAnnouncement) {
                spriteAnnouncementURL = ((LocalAnnouncement) announcementData).GetLocalizedImageLocalPath(language);
                isLocal = true;
            } else {
                spriteAnnouncementURL = announcementData.GetLocalizedImageURL(language);
                isLocal = false;
            }
        }
    }
}
