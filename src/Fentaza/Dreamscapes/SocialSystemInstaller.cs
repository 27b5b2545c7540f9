using Zenject;

namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// Binds the social service (leaderboard) and the friends' life requests kept while the app
    /// runs.
    /// </summary>
    public static class SocialSystemInstaller
    {
        public static void Install(DiContainer Container)
        {
            Container.BindInterfacesAndSelfTo<SocialService>().AsSingle();
            Container.BindInterfacesAndSelfTo<BookKeepingSocialData>().AsSingle();
        }
    }
}
