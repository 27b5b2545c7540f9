/*
 * Lays out the day-complete rewards and relays the tap-to-continue button as
 * OnButtonTapToContinueClicked. SetRewardList discards all existing reward rows and instantiates
 * prefabDayCompleteReward once per entry, so each call rebuilds the list from scratch.
 */
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using Fentaza.Dreamscapes;

public class DayCompleteView : PrefabBasedMono
{
    [Title("Button")]
    public Button buttonTapToContinue;

    [Title("Reward")]
    public GameObject prefabDayCompleteReward;
    public Transform rewardViewContainer;

    public event Action OnButtonTapToContinueClicked;
    public override void Reset()
    {
    }
    private void OnEnable()
    {
        buttonTapToContinue.onClick.AddListener(HandleOnButtonTapContinueClicked);
    }
    private void OnDisable()
    {
        buttonTapToContinue.onClick.RemoveListener(HandleOnButtonTapContinueClicked);
    }

    void HandleOnButtonTapContinueClicked()
    {
        if (OnButtonTapToContinueClicked != null)
        {
            OnButtonTapToContinueClicked();
        }
    }

    public void SetRewardList(List<IRewardViewData> rewardList)
    {
        for (var i = rewardViewContainer.childCount - 1; i >= 0; i--)
        {
            Destroy(rewardViewContainer.GetChild(i).gameObject);
        }

        var length = rewardList.Count;
        for (var i = 0; i < length; i++)
        {
            // There is no null check here, unlike the credit list: the prefab must carry
            // DayCompleteRewardViewController or SetReward throws. An empty list leaves no rows
            // once the destroys complete.
            var newReward = Instantiate(prefabDayCompleteReward, rewardViewContainer).GetComponent<DayCompleteRewardViewController>();
            newReward.SetReward(rewardList[i]);
        }
    }
}
