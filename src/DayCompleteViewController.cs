/*
 * Keeps the day-complete view in step with bookKeepingRewardData.dayCompleteRewardViewData. While
 * enabled, each change in that collection's count rebuilds the whole reward list from a snapshot.
 * Tapping to continue goes to the MainMenu_NewDay state rather than popping.
 */
using System.Collections.Generic;
using System.Linq;
using Fentaza.Dreamscapes;
using Fentaza.Dreamscapes.UI;
using UniRx;
using UnityEngine;
using Zenject;

[RequireComponent(typeof(DayCompleteView))]
public class DayCompleteViewController : MonoBehaviour
{
    [Inject] UIEvent _UIEvent;
    [Inject] BookKeepingRewardData bookKeepingRewardData;
    DayCompleteView _dayCompleteView;
    private CompositeDisposable disposables;
    void Awake()
    {
        _dayCompleteView = GetComponent<DayCompleteView>();
        disposables = new CompositeDisposable();
    }
    private void OnEnable()
    {
        _dayCompleteView.OnButtonTapToContinueClicked += DayCompleteView_OnButtonTapToContinueClicked;
        // A rebuild happens only when the count changes. ToList hands the view a snapshot copy
        // rather than the live collection.
        bookKeepingRewardData.dayCompleteRewardViewData.ObserveCountChanged().Subscribe(_ =>
        {
            SetRewardList(bookKeepingRewardData.dayCompleteRewardViewData.ToList());
        }).AddTo(disposables);
    }
    private void OnDisable()
    {
        _dayCompleteView.OnButtonTapToContinueClicked -= DayCompleteView_OnButtonTapToContinueClicked;
        // Clear, not Dispose, so the container takes the next enable's subscription.
        disposables.Clear();
    }
    void DayCompleteView_OnButtonTapToContinueClicked()
    {
        _UIEvent.TriggerChangeActiveState(EnumButtonBehavior.GoToState, EnumState.MainMenu_NewDay, new ModalStruct());
    }

    public void SetRewardList(List<IRewardViewData> rewardList)
    {
        _dayCompleteView.SetRewardList(rewardList);
    }

}
