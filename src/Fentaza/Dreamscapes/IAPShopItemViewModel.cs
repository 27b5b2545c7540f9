using UnityEngine;

namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// One row of the shop: the product, its prizes, pictures and banner, its price and the product it is compared with.
    /// </summary>
    public class IAPShopItemViewModel
    {
        public string IapID { get; set; }
        public IAPPrize[] IapPrizes { get; set; }
        public string LocalPrice { get; set; }
        public string BannerText { get; set; }
        public IAPPrizeDataType Type { get; set; }
        public Sprite Image { get; set; }
        public Sprite BannerPanelImage { get; set; }
        public ParentIAPViewModel parentIap;
    }
}
