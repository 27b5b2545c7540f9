namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// The date the announcements are checked against; a dev scene may set it in place of today.
    /// </summary>
    public class AnnouncementDateData
    {
    }
}
