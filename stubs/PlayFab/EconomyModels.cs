// Stand-in for the PlayFab client SDK (the game server): the request and result models of the economy calls the game makes.
using System.Collections.Generic;

namespace PlayFab.ClientModels
{
    public class ItemInstance
    {
        public string ItemId;
        public string ItemInstanceId;
        public int? RemainingUses;
    }

    public class CatalogItemConsumableInfo
    {
        public uint? UsageCount;
    }

    public class CatalogItemContainerInfo
    {
        public List<string> ItemContents;
        public Dictionary<string, uint> VirtualCurrencyContents;
    }

    public class CatalogItem
    {
        public string ItemId;
        public Dictionary<string, uint> VirtualCurrencyPrices;
        public CatalogItemConsumableInfo Consumable;
        public CatalogItemContainerInfo Container;
    }

    /// <summary>
    /// PaymentOption has no fields in this stub, while PlayFab's holds the currency, price and
    /// provider name of a payment.
    /// </summary>
    public class PaymentOption
    {
    }

    public class PurchaseItemRequest
    {
        public string ItemId;
        public int Price;
        public string VirtualCurrency;
        public string StoreId;
    }

    public class PurchaseItemResult
    {
        public List<ItemInstance> Items;
    }

    public class UnlockContainerItemRequest
    {
        public string ContainerItemId;
    }

    public class UnlockContainerItemResult
    {
        public List<ItemInstance> GrantedItems;
        public Dictionary<string, uint> VirtualCurrency;
    }

    public class ConsumeItemRequest
    {
        public string ItemInstanceId;
        public int ConsumeCount;
    }

    public class ConsumeItemResult
    {
        public int RemainingUses;
    }

    public class AddUserVirtualCurrencyRequest
    {
        public string VirtualCurrency;
        public int Amount;
    }

    public class SubtractUserVirtualCurrencyRequest
    {
        public string VirtualCurrency;
        public int Amount;
    }

    public class ModifyUserVirtualCurrencyResult
    {
        public int Balance;
    }

    public class RedeemCouponRequest
    {
        public string CouponCode;
    }

    public class RedeemCouponResult
    {
        public List<ItemInstance> GrantedItems;
    }

    /// <summary>
    /// PlayFab's request can name a CatalogVersion; this stub's request has no fields.
    /// </summary>
    public class GetCatalogItemsRequest
    {
    }

    public class GetCatalogItemsResult
    {
        public List<CatalogItem> Catalog;
    }

    public class GetUserInventoryRequest
    {
    }

    public class GetUserInventoryResult
    {
        public List<ItemInstance> Inventory;
        public Dictionary<string, int> VirtualCurrency;
    }

    public class ValidateIOSReceiptRequest
    {
        public string CurrencyCode;
        public int PurchasePrice;
        public string ReceiptData;
    }

    public class ValidateGooglePlayPurchaseRequest
    {
        public string CurrencyCode;
        public uint? PurchasePrice;
        public string ReceiptJson;
        public string Signature;
    }

    public class ValidateReceiptResult
    {
    }
}
