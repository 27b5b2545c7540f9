namespace Fentaza.Dreamscapes.UI
{
    /// <summary>
    /// Marks a window filled from NotificationData (NotificationWindow).
    /// </summary>
    public interface INotificationWindow
    {
    }
}
