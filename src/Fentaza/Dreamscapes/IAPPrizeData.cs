using UnityEngine;

namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// One store product: its id, the product whose price it is compared with (for the discount
    /// shown), its shop list, pictures, banner text and prizes.
    /// </summary>
    [CreateAssetMenu(fileName = "IAP Prize Data", menuName = "Dreamscapes/IAP Prize Data")]
    public class IAPPrizeData : ScriptableObject
    {
        public string productId;

        public string parentProductId;

        public string bannerText;

        public IAPPrizeDataType type;

        public Sprite image;

        public Sprite bannerImage;

        public IAPPrize[] iapPrizes;
    }
}
