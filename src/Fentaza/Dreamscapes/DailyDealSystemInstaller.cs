using Zenject;

namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// Binds the daily deal service and the daily deal state the home screen reads.
    /// </summary>
    public static class DailyDealSystemInstaller
    {
        public static void Install(DiContainer Container)
        {
            Container.BindInterfacesAndSelfTo<DailyDealService>().AsSingle();
            Container.BindInterfacesAndSelfTo<BookKeepingDailyDealData>().AsSingle();
        }
    }
}
