namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// The friends' life requests sent and received, kept while the app runs.
    /// </summary>
    public class BookKeepingSocialData
    {
        public PlayerSocialData playerSocialData = new PlayerSocialData();
    }
}
