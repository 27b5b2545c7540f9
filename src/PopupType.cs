/// <summary>
/// Popup layout: two choice buttons, or one notification button.
/// </summary>
public enum PopupType
{
    POPUP_CHOICE,
    POPUP_NOTIFICATION
}
