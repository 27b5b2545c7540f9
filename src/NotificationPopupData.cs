/// <summary>
/// Builds notification popup data: one button label and its handler, each wrapped in a
/// single-element array for PopupData.
/// </summary>
public class NotificationPopupData : PopupData
{
    public NotificationPopupData(
        string title,
        string desc,
        string buttonNotifText,
        ButtonDelegate buttonNotifHandler) : base(
        PopupType.POPUP_NOTIFICATION,
        title,
        desc,
        new string[1] { buttonNotifText },
        new ButtonDelegate[1] { buttonNotifHandler }
    ) { }
}
