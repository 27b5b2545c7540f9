/*
 * Data-contract row of four string-id lists for the coin shop UI, covering the standard and bundle
 * ids of both the normal and the more view. Each list's Restrict attribute names ValidBundleIds,
 * which supplies every product id from Unity IAP's default catalog with the None option left out.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using AdvancedInspector;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.Purchasing;

[Serializable]
[DataContract]
public class IAPRow
{
    [Restrict("ValidBundleIds"), DataMember, Header("Coin Shop UI")]
    public List<string> normalViewStandardIds;

    [Restrict("ValidBundleIds"), DataMember]
    public List<string> normalViewBundleIds;
    [Restrict("ValidBundleIds"), DataMember]
    public List<string> moreViewStandardIds;
    [Restrict("ValidBundleIds"), DataMember]
    public List<string> moreViewBundleIds;

    /// <summary>
    /// Starts all four lists empty, so a newly constructed row has no null lists.
    /// </summary>
    public IAPRow()
    {
        normalViewStandardIds = new List<string>();
        normalViewBundleIds = new List<string>();
        moreViewStandardIds = new List<string>();
        moreViewBundleIds = new List<string>();
    }

    /// <summary>
    /// Private and referenced only by name from the Restrict attributes. It loads the catalog on
    /// each call and passes false, so None is not offered.
    /// </summary>
    private IList ValidBundleIds()
    {
        return IAPUtility.GetAllProductIdsFromIAPCatalog(false);
    }
}
