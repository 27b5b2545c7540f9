/*
 * Static helpers over Unity IAP's product catalog: one collects product ids, optionally with a
 * "None" sentinel in front, and one checks an id against that sentinel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AdvancedInspector;
using UnityEngine;
using UnityEngine.Purchasing;

public static class IAPUtility
{
    /// <summary>
    /// Added first to the list when includeNone is true. IsBundleNone compares against it.
    /// </summary>
    public const string BUNDLE_ID_NONE = "None";
    /// <summary>
    /// Get all productIds from IAPCatalog.
    /// </summary>
    /// <param name="includeNone">To include None option.</param>
    /// <returns></returns>
    public static List<string> GetAllProductIdsFromIAPCatalog(bool includeNone = false)
    {
        List<string> ls = new List<string>();
        ProductCatalog productCatalog = ProductCatalog.LoadDefaultCatalog();

        if (includeNone)
            ls.Add(BUNDLE_ID_NONE);

        // Ids follow allProducts order and come after any None entry. For example, with
        // includeNone true and two products, the list is None followed by the two ids.
        foreach (var item in productCatalog.allProducts)
            ls.Add(item.id);

        return ls;
    }

    public static bool IsBundleNone(string bundleId)
    {
        // Instance Equals is an ordinal, case-sensitive comparison, so "none" does not match.
        // Calling this with a null id throws.
        return bundleId.Equals(BUNDLE_ID_NONE);
    }
}
