namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// The server environment the app talks to.
    /// </summary>
    public class AppEnvironmentData
    {
    }
}
