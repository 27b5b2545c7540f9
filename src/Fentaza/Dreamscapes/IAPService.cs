/*
 * Game-side wrapper over the TTIAP store singleton. It wraps purchase and restore callbacks in
 * observables and answers price queries against the store catalog. It also builds shop item view
 * models by joining IAPPrizeData assets from Resources with catalog prices. The full view model
 * list is cached once a catalog exists, and the per-type lists are filtered from it. Building that
 * list also fills iapPrizeData, which GetIAPPrize and ClaimIapReward read, so the shop list must
 * be built before those calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fentaza;
using Fentaza.IAP;
using UniRx;
using UnityEngine;
using Zenject;

namespace Fentaza.Dreamscapes {
    public class IAPService {

        [Inject] private IAPSuccessSignal iapSuccessSignal;
        [Inject] private IAPPrizeClaimer iapPrizeClaimer;
        [Inject] private GameConfigGetter gameConfigGetter;
        
        /// <summary>
        /// Set only by CreateShopItemViewModels; stays null until the shop list is first built with
        /// a catalog present.
        /// </summary>
        private IAPPrizeData[] iapPrizeData;
        private List<IAPShopItemViewModel> _iapShopItemViewModels;

        public List<IAPShopItemViewModel> IapShopItemViewModels {
            get {
                // With no catalog this returns a new empty list each time and caches nothing. The
                // filtered lists below build again while they are empty.
                if (Singleton<TTIAP>.Instance.Catalog == null) {

                    return new List<IAPShopItemViewModel>();

                } else {
                    if (_iapShopItemViewModels == null) {
                        _iapShopItemViewModels = CreateShopItemViewModels();
                    }

                    return _iapShopItemViewModels;
                }
            }
        }
        private List<IAPShopItemViewModel> _standardIapViewModels;

        public List<IAPShopItemViewModel> StandardIapViewModels {
            get {
                // Re-filters whenever the cached list is empty, so a list built before the catalog
                // loaded is rebuilt later. A type with no items is filtered again on every read.
                if (_standardIapViewModels == null || _standardIapViewModels.Count == 0) {
                    _standardIapViewModels = IapShopItemViewModels.FindAll(item => item.Type.Equals(IAPPrizeDataType.STANDARD));
                }

                return _standardIapViewModels;
            }
        }

        private List<IAPShopItemViewModel> _bundleIapViewModels;

        public List<IAPShopItemViewModel> BundleIapViewModels {
            get {
                if (_bundleIapViewModels == null || _bundleIapViewModels.Count == 0) {
                    _bundleIapViewModels = IapShopItemViewModels.FindAll(item => item.Type.Equals(IAPPrizeDataType.BUNDLE));
                }

                return _bundleIapViewModels;
            }
        }

        private List<IAPShopItemViewModel> _vipIapViewModels;

        public List<IAPShopItemViewModel> VipIapViewModels {
            get {
                if (_vipIapViewModels == null || _vipIapViewModels.Count == 0) {
                    _vipIapViewModels = IapShopItemViewModels.FindAll(item => item.Type.Equals(IAPPrizeDataType.VIP));
                }

                return _vipIapViewModels;
            }
        }

        private List<IAPShopItemViewModel> _packIapViewModels;

        public List<IAPShopItemViewModel> PackIapViewModels {
            get {
                if (_packIapViewModels == null || _packIapViewModels.Count == 0) {
                    _packIapViewModels = IapShopItemViewModels.FindAll(item => item.Type.Equals(IAPPrizeDataType.PACK));
                }

                return _packIapViewModels;
            }
        }

        public bool InitIAP() {
            // Logs in debug builds only and always reports success.
            if (Debug.isDebugBuild) {
                Debug.Log("Dreamscape IAP Init");
            }

            return true;
        }

        public IObservable<IAPPurchaseResult> Purchase(string itemId) {
            if (Debug.isDebugBuild) {
                Debug.Log("Dreamscape IAP Purchase");
            }
            
            // Emits a single result and completes when the store callback runs. The Timeout errors
            // the stream if no result arrives within the configured duration, cast to an int
            // number of seconds.
            return Observable
                .Create<IAPPurchaseResult>(
                    obs => {
                        Singleton<TTIAP>.Instance.Purchase(itemId, (res, receipt) => {
                            // The result's IapID comes from the receipt, so IsSuccess also depends
                            // on the receipt carrying an item ID.
                            var result = new IAPPurchaseResult(
                                res.Error, 
                                res.IsCancelled,
                                receipt.Price,
                                receipt.CurrencyCode, 
                                receipt.ItemId
                            );

                            obs.OnNext(result);
                            obs.OnCompleted();
                        });
                        
                        // Returning an empty disposable means unsubscribing does not cancel the
                        // store purchase.
                        return Disposable.Empty;
                    }
                )
                .Timeout(TimeSpan.FromSeconds((int)gameConfigGetter.GameConfig_Misc_GetTimeOutOperationDuration().Value));
        }

        public IObservable<IAPRestoreResult> RestrorePurchase(string itemId) {
            if (Debug.isDebugBuild) {
                Debug.Log("Dreamscape IAP Restore Purchase");
            }
            
            return Observable
                .Create<IAPRestoreResult>(
                    obs => {
                        Singleton<TTIAP>.Instance.Restore((res, receipts) => {
                            // Only the error and cancellation flag are kept; the restored receipts
                            // and itemId are not used in the result.
                            var result = new IAPRestoreResult(
                                res.Error,
                                res.IsCancelled
                            );

                            obs.OnNext(result);
                            obs.OnCompleted();
                        });

                        return Disposable.Empty;
                    }
                );
        }

        public IObservable<IAPLocalizedPriceResult> GetLocalizedPrice(string itemId) {
            if (Debug.isDebugBuild) {
                Debug.Log("Dreamscape IAP Localized Price");
            }
            
            Exception error = null;
            var cancelled = false;

            // With no catalog yet every ID counts as unknown.
            var catalog = Singleton<TTIAP>.Instance.Catalog;
            var specifiedIap = catalog == null ? null : catalog
                .Where(item => item.ItemId == itemId)
                .FirstOrDefault();

            // An unknown ID, or a missing catalog, yields a result with an error and cancelled set
            // to true, and null price fields.
            if (specifiedIap == null) {
                error = new NullReferenceException("No Item found with specified ID");
                cancelled = true;
            }

            // Emits synchronously on subscribe, since the lookup is already done.
            return Observable.Return(
                new IAPLocalizedPriceResult(
                    error,
                    cancelled,
                    specifiedIap != null ? specifiedIap.CurrencyCode : null,
                    specifiedIap != null ? specifiedIap.Price.ToString() : null,
                    specifiedIap != null ? specifiedIap.LocalPrice : null
                )
            );
        }

        /// <summary>
        /// Builds one view model per IAPPrizeData asset, in load order. Each takes its own and its
        /// parent product's localized price from the catalog.
        /// </summary>
        private List<IAPShopItemViewModel> CreateShopItemViewModels() {
            iapPrizeData = LoadIapPrizeData();


            var viewModels = new List<IAPShopItemViewModel>();


            for (var i = 0; i < iapPrizeData.Length; i++) {
                var viewModel = new IAPShopItemViewModel();
                viewModel.IapID = iapPrizeData[i].productId;
                viewModel.IapPrizes = iapPrizeData[i].iapPrizes;
                viewModel.parentIap = new ParentIAPViewModel(iapPrizeData[i].parentProductId, GetLocalizedPriceFromIAPCatalog(iapPrizeData[i].parentProductId));
                viewModel.LocalPrice = GetLocalizedPriceFromIAPCatalog(viewModel.IapID);
                viewModel.BannerText = iapPrizeData[i].bannerText;
                viewModel.Type = iapPrizeData[i].type;
                viewModel.Image = iapPrizeData[i].image;
                viewModel.BannerPanelImage = iapPrizeData[i].bannerImage;
                viewModels.Add(viewModel);
            }

            return viewModels;
        }

        private IAPPrizeData[] LoadIapPrizeData() {
            // Loads every IAPPrizeData asset under that Resources folder on each call; nothing is
            // cached here.
            return Resources.LoadAll<IAPPrizeData>("ScriptableObject/IAP Prize Data");
        }

        public List<IAPPrizeData> GetIAPPrizeDataFromNames(List<string> bundleIds, bool sort = true) {
            if (bundleIds != null) {
                // Keeps the assets whose productId appears in bundleIds; an ID with no matching
                // asset is skipped.
                var iaps = LoadIapPrizeData().ToList().FindAll(x => bundleIds.Contains(x.productId));
                if (sort) {
                    // Orders results to follow bundleIds; for bundleIds ["b", "a"], the asset "b"
                    // comes before "a". Repeated IDs sort by their first position.
                    iaps.Sort((x, y) => bundleIds.IndexOf(x.productId).CompareTo(bundleIds.IndexOf(y.productId)));
                }
                return iaps;
            }
            // A null list returns a new empty list rather than null.
            return new List<IAPPrizeData>();
        }

        public string GetLocalizedPriceFromIAPCatalog(string itemID) {
            // Null or empty IDs return an empty string; an ID missing from the catalog returns
            // null via FirstOrDefault.
            if (string.IsNullOrEmpty(itemID)) {
                return string.Empty;
            }

            return Singleton<TTIAP>.Instance
                .Catalog
                .Where(item => item.ItemId == itemID)
                .Select(item => item.LocalPrice)
                .FirstOrDefault();
        }

        public string GetDiscountValueString(string baseIAPId, string discountedIAPId) {
            if (string.IsNullOrEmpty(baseIAPId) || string.IsNullOrEmpty(discountedIAPId)) {
                return string.Empty;
            }

            // A missing ID gives a price of 0 via FirstOrDefault, for either product.
            var baseIapPrice = Singleton<TTIAP>.Instance
                .Catalog
                .Where(item => item.ItemId == baseIAPId)
                .Select(item => item.Price)
                .FirstOrDefault();

            var discountIapPrice = Singleton<TTIAP>.Instance
                .Catalog
                .Where(item => item.ItemId == discountedIAPId)
                .Select(item => item.Price)
                .FirstOrDefault();

            
            // A missing or zero base price returns an empty string.
            if (baseIapPrice == 0) {
                //SAFETY : zero division check
                return string.Empty;
            }
            
            return GetDiscountValueInt(baseIapPrice, discountIapPrice).ToString();

        }

        public int GetDiscountValueInt(decimal basePrice, decimal discountedPrice) {
            // Percentage saved, rounded to the nearest integer. For base 4.99 and discounted 2.99:
            // (2.00 / 4.99) * 100 ≈ 40.08, giving 40.
            return Convert.ToInt32(((basePrice - discountedPrice) / basePrice) * 100);
        }

        public IAPPrize[] GetIAPPrize(string bundleId) {
            // Reads the cached prize array filled when the shop list was built; an unknown
            // bundleId returns null.
            var iapPrizeDatas = iapPrizeData.ToList();
            var iapPizeData = iapPrizeDatas.Find(item => item.productId == bundleId);
            

            if (iapPizeData != null) {
                return iapPizeData.iapPrizes;
            }

            return null;
        }

        public void ClaimIapReward(string itemId) {
            var iapPrizeDatas = iapPrizeData.ToList();
            var iapPizeData = iapPrizeDatas.Find(item => item.productId == itemId);
            // An unknown ID logs in debug builds only and returns without granting anything or
            // firing the signal.
            if (iapPizeData == null) {
                if (Debug.isDebugBuild) {
                    Debug.LogError("IAP Prize Not Found");
                }
                return;
            }

            // Prizes are granted before the success signal fires, so listeners see the updated
            // state.
            iapPrizeClaimer.ClaimPrize(iapPizeData);
            iapSuccessSignal.Fire(iapPizeData);

            if (Debug.isDebugBuild) {
                Debug.Log("Success claim prizes");
            }
        }
    }
}
