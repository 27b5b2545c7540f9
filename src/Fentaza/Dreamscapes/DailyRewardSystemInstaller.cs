using Zenject;

namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// Binds the daily reward service and the daily reward state the home screen reads.
    /// </summary>
    public static class DailyRewardSystemInstaller
    {
        public static void Install(DiContainer Container)
        {
            Container.BindInterfacesAndSelfTo<DailyRewardService>().AsSingle();
            Container.BindInterfacesAndSelfTo<BookKeepingDailyRewardData>().AsSingle();
        }
    }
}
