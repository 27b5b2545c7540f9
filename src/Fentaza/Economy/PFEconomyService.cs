/*
 * Wraps PlayFab client calls for store purchases, container unlocking, iOS and Google Play receipt
 * validation, item consumption, currency changes, coupons, the catalog and the inventory as UniRx
 * observables. Each method builds a PlayFab request, starts the callback-based PlayFabClientAPI
 * call, and returns a Subject exposed through AsObservable. The success callback emits one value
 * and completes. The failure callback logs the message and errors with a PFError that carries the
 * PlayFabError. A plain Subject does not replay, so a subscriber receives the value only if it
 * subscribes before PlayFab invokes the callback.
 */
using System;
using System.Collections.Generic;
using PlayFab;
using PlayFab.ClientModels;
using UniRx;
using UnityEngine;

namespace Fentaza.Economy
{
    /// <summary>
    /// Exception that keeps the whole PlayFabError in ErrorData, so an OnError handler can inspect
    /// more than the message text.
    /// </summary>
    public class PFError : Exception
    {
        public PFError(PlayFabError errorData) : base (errorData.ErrorMessage)
        {
            ErrorData = errorData;
        }
        /// <summary>
        /// Lets the caller set its own message while keeping the PlayFab error data.
        /// </summary>
        public PFError(string errorMessage, PlayFabError errorData) : base (errorMessage)
        {
            ErrorData = errorData;
        }

        public PlayFabError ErrorData { get; }
    }

    /// <summary>
    /// Pairs granted or owned item instances with a map from currency code to amount. Both are
    /// stored as the references given, not copied.
    /// </summary>
    public class PFInventory
    {
        public PFInventory(List<ItemInstance> items, Dictionary<string, int> virtualCurrencies)
        {
            Items = items;
            VirtualCurrencies = virtualCurrencies;
        }

        public List<ItemInstance> Items { get; }
        public Dictionary<string, int> VirtualCurrencies { get; }
    }

    // Payment object, contains the payment option used for the purchase and the ID transaction
    public class PFPayment
    {
        public PFPayment(string orderId, PaymentOption paymentOption)
        {
            OrderId = orderId;
            PaymentOption = paymentOption;
        }

        public string OrderId { get; }
        public PaymentOption PaymentOption { get; }
    }

    /// <summary>
    /// Has no fields, so calls share no state and can be made in any order. Each call creates its
    /// own Subject.
    /// </summary>
    public class PFEconomyService
    {

        // Purchase item method
        // Returns the items granted by the purchase
        public IObservable<ItemInstance[]> PurchaseItem(string itemId, int price, string currency, string storeId)
        {
            // Created before the request so that both callbacks can close over it.
            var sub = new Subject<ItemInstance[]>();

            var request = new PurchaseItemRequest
            {
                ItemId = itemId,
                Price = price,
                VirtualCurrency = currency,
                StoreId = storeId
            };

            // Sending request to PlayFab store for checkout
            PlayFabClientAPI.PurchaseItem(request,
            result => {
                                // Copies the List of granted items into an array for subscribers.
                                sub.OnNext(result.Items.ToArray());
                                sub.OnCompleted();
            },
            err => {
                Debug.LogError(err.ErrorMessage);
                sub.OnError(new PFError(err));

            });

            // Hiding the Subject stops callers from pushing their own values or completing it.
            return sub.AsObservable();
        }
        
        /// <summary>
        /// Emits the items granted by opening the container, plus any virtual currency it granted.
        /// </summary>
        public IObservable<PFInventory> UnlockContainer(string itemId)
        {
            var sub = new Subject<PFInventory>();
            
            var request = new UnlockContainerItemRequest
            {
                ContainerItemId = itemId
            };
            
            
            PlayFabClientAPI.UnlockContainerItem(request, 
            result => {
                // Always creates the dictionary, so subscribers get an empty map rather than null
                // when no currency was granted.
                Dictionary<string, int> virtualCurrencies = new Dictionary<string, int>();
                if(result.VirtualCurrency != null)
                {
                    foreach(KeyValuePair<string, uint> cPair in result.VirtualCurrency)
                    {
                        // PlayFab reports these amounts as uint. Convert.ToInt32 turns 5u into 5,
                        // but it throws OverflowException above int.MaxValue.
                        virtualCurrencies.Add(cPair.Key, Convert.ToInt32(cPair.Value));
                    }
                }

                sub.OnNext(new PFInventory(result.GrantedItems, virtualCurrencies));
                sub.OnCompleted();
            },
            err => {
                Debug.LogError(err.ErrorMessage);
                sub.OnError(new PFError(err));

            });

            return sub.AsObservable();
        }

        /// <summary>
        /// Emits a single Unit on success and ignores the result contents. Any meaning lies only in
        /// success versus error.
        /// </summary>
        public IObservable<Unit> ValidateIOSIAP(string currencyCode, int price, string receipt)
        {
            Subject<Unit> sub = new Subject<Unit>();

            ValidateIOSReceiptRequest request = new ValidateIOSReceiptRequest()
            {
                CurrencyCode = currencyCode,
                PurchasePrice = price,
                ReceiptData = receipt
            };

            PlayFabClientAPI.ValidateIOSReceipt(request, 
            result => {
                sub.OnNext(Unit.Default);
                sub.OnCompleted();
            },
            err => {
                Debug.LogError(err.ErrorMessage);
                sub.OnError(new PFError(err));
            });

        return sub.AsObservable();
        }       

        /// <summary>
        /// Like the iOS variant, but the Google Play request takes the price as an unsigned value.
        /// </summary>
        public IObservable<Unit> ValidateGooglePlayIAP(string currencyCode, int price, string receiptJson, string signature)
        {            
            Subject<Unit> sub = new Subject<Unit>();

            ValidateGooglePlayPurchaseRequest request = new ValidateGooglePlayPurchaseRequest
            {
                CurrencyCode = currencyCode,
                PurchasePrice = Convert.ToUInt32(price),
                ReceiptJson = receiptJson,
                Signature = signature
            };
            

            PlayFabClientAPI.ValidateGooglePlayPurchase(request, 
            result => {
                sub.OnNext(Unit.Default);
                sub.OnCompleted();
            },
            err => {
                Debug.LogError(err.ErrorMessage);
                sub.OnError(new PFError(err));
            });

        return sub.AsObservable();
        }
        
        // Consume item method
        // Returns remaining amount of item
        public IObservable<int> ConsumeItem(string itemInstanceId, int quantity = 1)
        {
            var sub = new Subject<int>();

            var request = new ConsumeItemRequest
            {
                ItemInstanceId = itemInstanceId,
                ConsumeCount = quantity
            };

            // Sending request for consume item currency to PlayFab server
            PlayFabClientAPI.ConsumeItem(request,
            result => {
                // RemainingUses is PlayFab's count of uses left on the item instance after this
                // consumption.
                sub.OnNext(result.RemainingUses);
                sub.OnCompleted();
            },
            err => {
                Debug.LogError(err.ErrorMessage);
                sub.OnError(new PFError(err));
            });

            return sub.AsObservable();
        }

        // Modify store currency method
        // Returns the new amount of currency in the store
        public IObservable<int> ModifyCurrency(string currency, int quantity)
        {
            var sub = new Subject<int>();
            if(quantity >= 0)
            {
                var request = new AddUserVirtualCurrencyRequest
                {
                    VirtualCurrency = currency,
                    Amount = quantity
                };

                // Sending request for adding currency to PlayFab server
                PlayFabClientAPI.AddUserVirtualCurrency(request,
                result => {
                    sub.OnNext(result.Balance);
                    sub.OnCompleted();
                },
                err => {
                    Debug.LogError(err.ErrorMessage);
                    sub.OnError(new PFError(err));
                });
            }
            else
            {
                var request = new SubtractUserVirtualCurrencyRequest
                {
                    VirtualCurrency = currency,
                    Amount = -quantity
                };

                // Sending request for subtracting currency to PlayFab server
                PlayFabClientAPI.SubtractUserVirtualCurrency(request,
                result => {
                    sub.OnNext(result.Balance);
                    sub.OnCompleted();
                },
                err => {
                    Debug.LogError(err.ErrorMessage);
                    sub.OnError(new PFError(err));
                });
            }

            return sub.AsObservable();
        }

        // Redeem coupon method
        // Returns object array containing the items granted
        public IObservable<ItemInstance[]> RedeemCoupon(string couponCode)
        {
            var sub = new Subject<ItemInstance[]>();

            var request = new RedeemCouponRequest()
            {
                CouponCode = couponCode
            };

            PlayFabClientAPI.RedeemCoupon(request,
            result => {
                sub.OnNext(result.GrantedItems.ToArray());
                sub.OnCompleted();
            },
            err => {
                Debug.LogError(err.ErrorMessage);
                sub.OnError(new PFError(err));
            });

            return sub.AsObservable();
        }

        // Get catalog items request
        // Returns the catalog items array from PlayFab
        public IObservable<CatalogItem[]> GetCatalogItems()
        {
            // The request is sent with no properties set.
            var sub = new Subject<CatalogItem[]>();
            var request = new GetCatalogItemsRequest();

            PlayFabClientAPI.GetCatalogItems(request,
            result => {
                sub.OnNext(result.Catalog.ToArray());
                sub.OnCompleted();
            },
            err => {
                Debug.LogError(err.ErrorMessage);
                sub.OnError(new PFError(err));
            });

            return sub.AsObservable();
        }

        /// <summary>
        /// Emits the player's current items and currency balances.
        /// </summary>
        public IObservable<PFInventory> GetPlayerInventory()
        {
            var sub = new Subject<PFInventory>();
            var request = new GetUserInventoryRequest();

            PlayFabClientAPI.GetUserInventory(request,
            result => {
                // Unlike UnlockContainer, this result's VirtualCurrency is already keyed to int
                // amounts, so it is passed through without conversion. It is not replaced with an
                // empty map when absent.
                sub.OnNext(new PFInventory(result.Inventory, result.VirtualCurrency));
                sub.OnCompleted();
            },
            err => {
                Debug.LogError(err.ErrorMessage);
                sub.OnError(new PFError(err));
            });

            return sub.AsObservable();
        }
    }
}
