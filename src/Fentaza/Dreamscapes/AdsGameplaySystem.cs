namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// Ads inside levels. Bound by AdsInstaller; nothing calls a member of it yet.
    /// </summary>
    public class AdsGameplaySystem
    {
    }
}
