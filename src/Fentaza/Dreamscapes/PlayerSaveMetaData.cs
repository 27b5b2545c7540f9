/*
 * Holds one saved flag, everRateus, starting false.
 */
namespace Fentaza.Dreamscapes
{
    public class PlayerSaveMetaData
    {
        public ObscuredBoolReactiveProperty everRateus = new ObscuredBoolReactiveProperty(false);
    }
}
