namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// Ads on the home screen (the reward widget). Bound by AdsInstaller.
    /// </summary>
    public class AdsMainMenuSystem
    {
    }
}
