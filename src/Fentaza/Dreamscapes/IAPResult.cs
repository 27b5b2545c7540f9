/*
 * Carries the outcome of store operations: an error, a nullable cancellation flag and the product
 * ID. Purchase results add the price and currency code.
 */
using System;

namespace Fentaza.Dreamscapes {
    public class IAPPurchaseResult : IAPResult {
        public decimal Price;
        public string CurrencyCode;

        public IAPPurchaseResult(Exception error, bool? cancelled, decimal price, string currencyCode, string iapID) : base(error, cancelled, iapID) {
            Price = price;
            CurrencyCode = currencyCode;
        }
    }

    public class IAPResult {
        public string IapID;

        public IAPResult(Exception error, bool? cancelled, string iapID) {
            Error = error;
            Cancelled = cancelled;
            IapID = iapID;
        }

        public Exception Error { get; set;}
        public bool? Cancelled { get; set;}
        
        /// <summary>
        /// Success needs no error, a Cancelled that is not true (null counts as not cancelled) and
        /// a non-empty IapID. For example, Error null, Cancelled null and IapID "x" gives true; the
        /// same with IapID "" gives false.
        /// </summary>
        public bool IsSuccess {
            get {
                if (Error != null) {
                    return false;
                }

                if (Cancelled.HasValue) {
                    if (Cancelled.Value) {
                        return false;
                    }
                }

                if (string.IsNullOrEmpty(IapID)) {
                    return false;
                }

                return true;
            }
        }
    }
}
