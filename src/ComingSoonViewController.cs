/*
 * Connects the coming-soon view to shared state. While enabled, it follows
 * bookKeepingUiData.progressMaxReason and passes each value to the view so the matching text and
 * banner show. Close pops the UI state, and the other button opens facebookURL through
 * Application.OpenURL.
 */
using UniRx;
using UnityEngine;
using Zenject;
using Fentaza.Dreamscapes.UI;
using Fentaza.Dreamscapes;

[RequireComponent(typeof(ComingSoonView))]
public class ComingSoonViewController : MonoBehaviour
{
    [Inject] UIEvent _UIEvent;
    [Inject] BookKeepingUiData bookKeepingUiData;
    private ComingSoonView _comingSoonView;
    private string facebookURL = "https://www.facebook.com/ExampleGamePage";

    CompositeDisposable disposables;

    void Awake()
    {
        _comingSoonView = GetComponent<ComingSoonView>();
        disposables = new CompositeDisposable();
    }

    private void OnEnable()
    {
        // NotEnoughDustViewController sets this value to LEVEL just before going to the
        // coming-soon state, so this handler then shows the level text and banner.
        bookKeepingUiData.progressMaxReason.Subscribe(HandleProgressMaxReasonChanged).AddTo(disposables);
        _comingSoonView.OnCloseButtonClicked += ComingSoonView_OnCloseButtonClicked;
        _comingSoonView.OnCheckFacebookButtonClicked += ComingSoonView_OnCheckFacebookButtonClicked;
    }

    private void OnDisable()
    {
        // Clear, not Dispose, so the container takes the next enable's subscription.
        disposables.Clear();
        _comingSoonView.OnCloseButtonClicked -= ComingSoonView_OnCloseButtonClicked;
        _comingSoonView.OnCheckFacebookButtonClicked -= ComingSoonView_OnCheckFacebookButtonClicked;
    }

    void ComingSoonView_OnCloseButtonClicked()
    {
        _UIEvent.TriggerChangeActiveState(EnumButtonBehavior.PopState, EnumState.None, new ModalStruct());
    }

    void ComingSoonView_OnCheckFacebookButtonClicked()
    {
        // Leaves the UI state unchanged; only the external page is opened.
        Application.OpenURL(facebookURL);
    }

    void HandleProgressMaxReasonChanged(ProgressMaxReason progressMaxReason)
    {
        _comingSoonView.SetActiveInfo(progressMaxReason);
    }
}
