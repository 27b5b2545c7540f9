namespace Fentaza.Dreamscapes.UI
{
    /// <summary>
    /// Layout of a modal: two choices (yes/no), one confirmation (yes), or a notification (close only,
    /// with an optional portrait and lifetime).
    /// </summary>
    public enum EnumModalType
    {
        DialogChoice,
        DialogConfirmation,
        Notification
    }
}
