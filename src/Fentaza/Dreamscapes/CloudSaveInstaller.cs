using Fentaza.CloudSave;
using Zenject;

namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// Binds the cloud save, reached through ICloudSaveService.
    /// </summary>
    public static class CloudSaveInstaller
    {
        public static void Install(DiContainer Container)
        {
            Container.BindInterfacesAndSelfTo<CloudSaveService>().AsSingle();
        }
    }
}
