/*
 * Drives the announcement popup. While the object is enabled it follows
 * bookKeepingLoadData.currentAnnouncement and turns each value into an AnnouncementViewModelData.
 * It then loads the banner texture, from Resources for local announcements or over the web for
 * remote ones. Only once the texture is set does it pick a click handler from the concrete type of
 * the announcement's action data. The fields announcementViewModelData, actionBannerClicked and
 * disposableLoadImage are shared across these steps and reset on each new announcement. Closing,
 * "don't show" and reward claims save state through playerDataManager, then pop the UI state
 * through _uiEvent.
 */
using System;
using Fentaza.Dreamscapes;
using static Fentaza.Dreamscapes.GlobalSignal;
using Fentaza.Dreamscapes.UI;
using UniRx;
using UnityEngine;
using Zenject;

[RequireComponent(typeof(AnnouncementView))]
public class AnnouncementViewController : MonoBehaviour {

    /// <summary>
    /// Used to close the popup and to open the purchase result modals; the purchase callbacks check
    /// it for null before use.
    /// </summary>
    [Inject] private UIEvent _uiEvent;

    [Inject] private PlayerDataManager playerDataManager;
    [Inject] private BookKeepingAnalyticsData bookKeepingAnalyticsData;
    [Inject] private BookKeepingLoadData bookKeepingLoadData;
    [Inject] private AssetLoader assetLoader;

    [Inject] private IAPService _iapService;
    [Inject] private RewardClaimerSystem rewardClaimer;
    
    [Inject] private AnnouncementStartSignal announcementStartSignal;
    [Inject] private AnnouncementClickedSignal announcementClickedSignal;

    /// <summary>
    /// Cached in Awake; RequireComponent guarantees the component is present.
    /// </summary>
    private AnnouncementView announcementView;
    private AnnouncementViewModelData announcementViewModelData;
    /// <summary>
    /// Handler chosen by SetAnnouncementBannerAction; null means banner clicks do nothing. It is
    /// assigned only after a texture is shown, so a remote banner is not clickable until its
    /// download succeeds.
    /// </summary>
    private Action actionBannerClicked;
    /// <summary>
    /// Holds the subscriptions made in OnEnable; OnDisable clears it rather than disposing it, so
    /// the same container serves the next enable.
    /// </summary>
    private CompositeDisposable disposables;
    /// <summary>
    /// Handle to the remote banner download in progress; non-null only while loading, and the
    /// completion callback sets it back to null.
    /// </summary>
    private IDisposable disposableLoadImage;

    private void Awake() {
        announcementView = GetComponent<AnnouncementView>();

        disposables = new CompositeDisposable();
    }

    private void OnEnable() {
        // Handlers are added here and removed in OnDisable, so each enable/disable pair leaves
        // exactly one subscription per event.
        announcementView.OnCloseButtonClicked += AnnouncementView_OnCloseButtonClicked;
        announcementView.OnBannerButtonClicked += AnnouncementView_OnBannerButtonClicked;
        announcementView.OnDontShowButtonClicked += AnnouncementView_OnDontShowButtonClicked;

        // Every value pushed, null included, rebuilds the popup through SetAnnouncementData; null
        // clears the texture and the click action.
        bookKeepingLoadData
            .currentAnnouncement
            .Subscribe((Announcement obj) => {
                if (obj != null) {
                    SetAnnouncementData(new AnnouncementViewModelData(obj));
                } else {
                    SetAnnouncementData(null);
                }
            })
            .AddTo(disposables);
    }

    private void OnDisable() {
        announcementView.OnCloseButtonClicked -= AnnouncementView_OnCloseButtonClicked;
        announcementView.OnBannerButtonClicked -= AnnouncementView_OnBannerButtonClicked;
        announcementView.OnDontShowButtonClicked -= AnnouncementView_OnDontShowButtonClicked;

        // Disposes the announcement subscription so no updates reach the view while it is hidden.
        disposables.Clear();
        // A banner still downloading is dropped; the next enable replays the announcement and
        // loads it again.
        if (disposableLoadImage != null) {
            disposableLoadImage.Dispose();
            disposableLoadImage = null;
        }
    }

    public void SetAnnouncementData(AnnouncementViewModelData data) {
        // Clears the previous banner first, so an old image does not stay visible while a new one
        // loads or when data is null.
        announcementView.SetAnnouncementTexture(null);
        announcementViewModelData = data;

        // Reset so the previous announcement's action cannot fire for the new one.
        actionBannerClicked = null;

        // Cancels an earlier download so its callbacks cannot overwrite the new banner or its
        // action.
        if (disposableLoadImage != null) {
            disposableLoadImage.Dispose();
            disposableLoadImage = null;
        }

        if (data != null) {
            // Fired once for each non-null announcement set, before the texture finishes loading.
            announcementStartSignal.Fire();
            actionBannerClicked = null;

            // A local banner gets its texture and its action at once.
            if (data.isLocal) {
                //Local Mode
                var texture = assetLoader.LoadResources<Texture2D>("Announcement Local Data/Textures/" + data.spriteAnnouncementURL);
                announcementView.SetAnnouncementTexture(texture);
                SetAnnouncementBannerAction(data.actionData);

            } else {
                disposableLoadImage = assetLoader.LoadResourceWWW(
                    announcementViewModelData.spriteAnnouncementURL,
                    30,
                    progress => {
                        announcementView.SetProgress(progress);
                    },
                    www => {
                        Debug.Log("Announcement Sprite Loaded");
                        announcementView.SetAnnouncementTexture(www.texture);
                        SetAnnouncementBannerAction(announcementViewModelData.actionData);
                    },
                    error => {
                        Debug.LogError("Announcement Error : " + error.message);
                    },
                    () => {
                        disposableLoadImage = null;
                        Debug.Log("Announcement Load Complete");
                    });
            }
        }
    }

    /// <summary>
    /// Only local announcements are recorded as encountered on close; closing a remote one saves
    /// nothing.
    /// </summary>
    private void AnnouncementView_OnCloseButtonClicked() {
        if (announcementViewModelData.isLocal) {
            playerDataManager.SaveLocalAnnouncementEncountered(announcementViewModelData.ID);
        }

        CloseWindow();
    }

    private void AnnouncementView_OnBannerButtonClicked() {
        if (actionBannerClicked != null) {
            actionBannerClicked();
        }
    }

    private void AnnouncementView_OnDontShowButtonClicked() {
        if (announcementViewModelData.isLocal) {
            playerDataManager.SaveLocalAnnouncementEncountered(announcementViewModelData.ID);
        } else {
            // Remote announcements store the day count for the current UTC time, as returned by
            // GetDayCount, against their ID.
            playerDataManager.Announcement_SaveDontShowDay(
                announcementViewModelData.ID,
                bookKeepingAnalyticsData.GetDayCount(DateTime.UtcNow)
            );
        }

        CloseWindow();
    }

    private void CloseWindow() {
        // Pops the current UI state to hide the popup.
        _uiEvent.TriggerChangeActiveState(EnumButtonBehavior.PopState, EnumState.None);
    }

    /// <summary>
    /// Determines which action data is enabled in the banner and stores it on the actionBannerClicked action
    /// </summary>
    private void SetAnnouncementBannerAction(ActionData actionData) {
        // Only RedirectActionData, OpenIAPActionData and GetRewardActionData map to handlers; any
        // other type, or null, leaves the banner with no action.
        if (actionData != null) {
            if (actionData is RedirectActionData) {
                actionBannerClicked = OpenURLAction;
            } else if (actionData is OpenIAPActionData) {
                actionBannerClicked = OpenIAPAction;
            } else if (actionData is GetRewardActionData) {
                actionBannerClicked = GetRewardAction;
            } else {
                actionBannerClicked = null;
            }
        } else {
            actionBannerClicked = null;
        }
    }

    private void OpenURLAction() {
        // The cast relies on SetAnnouncementBannerAction having chosen this handler for the same
        // actionData type.
        var data = (RedirectActionData) announcementViewModelData.actionData;
        if (!string.IsNullOrEmpty(data.url)) {
            // The click signal fires only for a non-empty URL, before the app hands off to the
            // URL.
            announcementClickedSignal.Fire();

            Application.OpenURL(data.url);
        }
    }

    private void OpenIAPAction() {
        var data = (OpenIAPActionData) announcementViewModelData.actionData;
        // A failed or cancelled result goes to OnPurchaseComplete; an error, such as the timeout
        // from Purchase, goes to OnPurchaseError.
        _iapService.Purchase(data.iapBundleName).Subscribe(OnPurchaseComplete, OnPurchaseError);
    }

    private void OnPurchaseComplete(IAPPurchaseResult result) {
        // Failed or cancelled purchases show the failure modal and return before any reward is
        // claimed.
        if (!result.IsSuccess) {
            if ((_uiEvent != null)) {
                _uiEvent.TriggerChangeActiveState(
                    EnumButtonBehavior.GoToState,
                    EnumState.Modal,
                    new ModalStruct("notif-IAP-failed")
                );                
            }

            Debug.LogError("Error IAP Transaction Special Offer");
            return;
        }

        if ((_uiEvent != null)) {
            _uiEvent.TriggerChangeActiveState(EnumButtonBehavior.GoToState, EnumState.Modal, new ModalStruct("notif-IAP-success"));
        }

        // Claims by the IapID carried in the result, which IsSuccess has already checked is
        // non-empty.
        _iapService.ClaimIapReward(result.IapID);
    }

    private void OnPurchaseError(Exception ex) {
        if ((_uiEvent != null)) {
            _uiEvent.TriggerChangeActiveState(EnumButtonBehavior.GoToState, EnumState.Modal, new ModalStruct("notif-IAP-failed"));
        }

        Debug.LogError("Error IAP Transaction");
    }

    private void GetRewardAction() {
        // Grants the rewards, then clears the action so a second click cannot claim again. It then
        // reuses the close handler, which records local announcements as encountered and pops the
        // window.
        rewardClaimer.ClaimRewardList(((GetRewardActionData) announcementViewModelData.actionData).rewards);
        SetAnnouncementBannerAction(null);
        AnnouncementView_OnCloseButtonClicked();
    }
}
