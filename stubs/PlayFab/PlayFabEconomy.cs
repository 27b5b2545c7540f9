// Stand-in for the PlayFab client SDK (the game server): the economy calls, answered on the next frame by the server held in memory for the run.
using System;
using System.Collections.Generic;
using System.Linq;
using PlayFab.ClientModels;
using UniRx;
using UnityEngine;

namespace PlayFab
{
    /// <summary>
    /// The title's catalog as its makers upload it (the admin API); the stand-in server starts with an empty one.
    /// </summary>
    public static class PlayFabAdminAPI
    {
        /// <summary>
        /// This stub takes the catalog list itself and replaces the in-memory catalog at once.
        /// PlayFab's admin SetCatalogItems takes an UpdateCatalogItemsRequest with result and error
        /// callbacks, and the server answers it.
        /// </summary>
        public static void SetCatalogItems(List<CatalogItem> catalog)
        {
            PlayFabClientAPI.catalog.Clear();
            PlayFabClientAPI.catalog.AddRange(catalog);
        }
    }

    /// <summary>
    /// The player's virtual currencies and items. Purchases pay the catalog price; consumables carry their uses;
    /// unlocking a container item in the inventory grants its contents. No coupon was made and no store receipt can be
    /// checked here, so those calls fail. An engine reset empties the server.
    /// </summary>
    public static partial class PlayFabClientAPI
    {
        internal static readonly List<CatalogItem> catalog = new List<CatalogItem>();
        static readonly List<ItemInstance> inventory = new List<ItemInstance>();
        static readonly Dictionary<string, int> currencies = new Dictionary<string, int>();
        static int instances;

        static PlayFabClientAPI()
        {
            Engine.Resetting += () => { catalog.Clear(); inventory.Clear(); currencies.Clear(); };
        }

        static void Answer<T>(Func<T> call, Action<T> resultCallback, Action<PlayFabError> errorCallback)
        {
            // Calls here are answered on Unity's main thread through UniRx's dispatcher, and a
            // failure carries only a message. Real PlayFab calls go out over HTTP, and their
            // errors also carry an error code and HTTP status.
            MainThreadDispatcher.Post(_ =>
            {
                T result;
                try { result = call(); }
                catch (InvalidOperationException e) { errorCallback?.Invoke(new PlayFabError { ErrorMessage = e.Message }); return; }
                resultCallback?.Invoke(result);
            }, null);
        }

        static int Balance(string currency) { return currencies.TryGetValue(currency ?? "", out int b) ? b : 0; }

        static int Modify(string currency, int amount)
        {
            if (string.IsNullOrEmpty(currency)) throw new InvalidOperationException("Invalid input parameters: VirtualCurrency is empty");
            if (Balance(currency) + amount < 0) throw new InvalidOperationException("Insufficient funds in " + currency);
            return currencies[currency] = Balance(currency) + amount;
        }

        static ItemInstance Grant(string itemId)
        {
            CatalogItem item = catalog.FirstOrDefault(c => c.ItemId == itemId) ?? throw new InvalidOperationException("Item " + itemId + " not found in the catalog");
            var instance = new ItemInstance { ItemId = itemId, ItemInstanceId = "item-" + ++instances, RemainingUses = (int?)item.Consumable?.UsageCount };
            inventory.Add(instance);
            return instance;
        }

        public static void PurchaseItem(PurchaseItemRequest request, Action<PurchaseItemResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            Answer(() =>
            {
                CatalogItem item = catalog.FirstOrDefault(c => c.ItemId == request.ItemId);
                uint price = 0;
                // StoreId is ignored here, so the catalog price is always the one checked and
                // charged. PlayFab charges the named store's price when a store is given.
                if (item == null || item.VirtualCurrencyPrices == null || !item.VirtualCurrencyPrices.TryGetValue(request.VirtualCurrency ?? "", out price))
                    throw new InvalidOperationException("Item " + request.ItemId + " is not sold for " + request.VirtualCurrency);
                if (price != request.Price) throw new InvalidOperationException("Wrong price: the item costs " + price);
                Modify(request.VirtualCurrency, -(int)price);
                return new PurchaseItemResult { Items = new List<ItemInstance> { Grant(request.ItemId) } };
            }, resultCallback, errorCallback);
        }

        public static void UnlockContainerItem(UnlockContainerItemRequest request, Action<UnlockContainerItemResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            Answer(() =>
            {
                ItemInstance container = inventory.FirstOrDefault(i => i.ItemId == request.ContainerItemId);
                CatalogItemContainerInfo contents = catalog.FirstOrDefault(c => c.ItemId == request.ContainerItemId)?.Container;
                // No key item is asked for here. PlayFab can require the container's key item to
                // be in the inventory before it unlocks the container.
                if (container == null || contents == null) throw new InvalidOperationException("No container " + request.ContainerItemId + " in the inventory");
                inventory.Remove(container);
                var granted = (contents.ItemContents ?? new List<string>()).Select(Grant).ToList();
                foreach (var pair in contents.VirtualCurrencyContents ?? new Dictionary<string, uint>()) Modify(pair.Key, (int)pair.Value);
                return new UnlockContainerItemResult { GrantedItems = granted, VirtualCurrency = contents.VirtualCurrencyContents };
            }, resultCallback, errorCallback);
        }

        public static void ConsumeItem(ConsumeItemRequest request, Action<ConsumeItemResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            Answer(() =>
            {
                ItemInstance item = inventory.FirstOrDefault(i => i.ItemInstanceId == request.ItemInstanceId);
                if (item == null || item.RemainingUses == null) throw new InvalidOperationException("No consumable item " + request.ItemInstanceId);
                if (request.ConsumeCount <= 0 || request.ConsumeCount > item.RemainingUses) throw new InvalidOperationException("Cannot consume " + request.ConsumeCount + " of " + item.RemainingUses + " uses");
                item.RemainingUses -= request.ConsumeCount;
                if (item.RemainingUses == 0) inventory.Remove(item);
                return new ConsumeItemResult { RemainingUses = item.RemainingUses.Value };
            }, resultCallback, errorCallback);
        }

        public static void AddUserVirtualCurrency(AddUserVirtualCurrencyRequest request, Action<ModifyUserVirtualCurrencyResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            Answer(() => new ModifyUserVirtualCurrencyResult { Balance = Modify(request.VirtualCurrency, request.Amount) }, resultCallback, errorCallback);
        }

        public static void SubtractUserVirtualCurrency(SubtractUserVirtualCurrencyRequest request, Action<ModifyUserVirtualCurrencyResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            Answer(() => new ModifyUserVirtualCurrencyResult { Balance = Modify(request.VirtualCurrency, -request.Amount) }, resultCallback, errorCallback);
        }

        public static void RedeemCoupon(RedeemCouponRequest request, Action<RedeemCouponResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            Answer<RedeemCouponResult>(() => throw new InvalidOperationException("Coupon " + request.CouponCode + " not found"), resultCallback, errorCallback);
        }

        public static void GetCatalogItems(GetCatalogItemsRequest request, Action<GetCatalogItemsResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            Answer(() => new GetCatalogItemsResult { Catalog = catalog.ToList() }, resultCallback, errorCallback);
        }

        public static void GetUserInventory(GetUserInventoryRequest request, Action<GetUserInventoryResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            Answer(() => new GetUserInventoryResult { Inventory = inventory.ToList(), VirtualCurrency = new Dictionary<string, int>(currencies) }, resultCallback, errorCallback);
        }

        public static void ValidateIOSReceipt(ValidateIOSReceiptRequest request, Action<ValidateReceiptResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            Answer<ValidateReceiptResult>(() => throw new InvalidOperationException("Receipt not valid: no App Store is reached here"), resultCallback, errorCallback);
        }

        public static void ValidateGooglePlayPurchase(ValidateGooglePlayPurchaseRequest request, Action<ValidateReceiptResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            Answer<ValidateReceiptResult>(() => throw new InvalidOperationException("Receipt not valid: no Google Play is reached here"), resultCallback, errorCallback);
        }
    }
}
