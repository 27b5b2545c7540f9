/*
 * Renders one credit row: SetCreditViewData copies a CreditViewData title and content into the two
 * Text fields. CreditViewData is the serializable record for one row, and its DataMember fields
 * are what the credits JSON fills.
 */
using Sirenix.OdinInspector;
using System;
using System.Runtime.Serialization;
using Fentaza.Dreamscapes;
using UnityEngine;
using UnityEngine.UI;

public class CreditLayoutElementView : MonoBehaviour, IResetAble
{
    public Text textTitle;
    public Text textContent;
    public void Reset()
    {

    }
    public void SetCreditViewData(CreditViewData data)
    {
        textTitle.text = data.creditTitle;
        textContent.text = data.creditContent;
    }
}
[Serializable]
[DataContract]
public class CreditViewData
{
    [DataMember]
    public string creditTitle;
    [DataMember]
    public string creditContent;

    public CreditViewData(string creditTitle, string creditContent)
    {
        this.creditTitle = creditTitle;
        this.creditContent = creditContent;
    }
}
