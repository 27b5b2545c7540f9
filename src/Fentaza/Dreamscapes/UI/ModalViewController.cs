/*
 * Sets up and tears down one modal window. A caller passes an id, view data and handler data to
 * SetModalDataBinding. That call fills the texts from localization keys, may show a Spine actor
 * portrait and start an auto-close timer, then adds the caller's callbacks to the buttons. Awake
 * already makes every assigned button destroy the modal, so a click both runs the caller's
 * handlers and removes the window. The static OnBackButtonPressed action is shared by all
 * instances, so one back press closes every live modal, each running its stored close callback
 * first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Spine.Unity;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Zenject;
using Dreamscapes.Dialogue.Settings;

namespace Fentaza.Dreamscapes.UI
{
    public class ModalViewController : MonoBehaviour
    {
        public Text title;
        public Text message;
        public Button blocker; //opening a modal will automatically disable all button. so we'll aloow blocker to close it
        public Button closeButton;

        [Header("Yes/No Buttons")]
        [Space(10f)]
        public Button yesButton;
        public Text yesButtonText;
        public Button noButton;
        public Text noButtonText;

        [Space(10f)]
        [Header("Spine")]
        public SkeletonGraphic skeletonGraphic;

        // For back button handling
        public static System.Action OnBackButtonPressed;
        
        // Modal data
        private EnumModalType modalType;
        /// <summary>
        /// Besides identifying the modal, it forms the message's localization key.
        /// </summary>
        private string modalId;
        /// <summary>
        /// Wraps the caller's close callback for the back-button path; reset whenever handlers are
        /// bound.
        /// </summary>
        private Action OnCloseInBackButton;

        [Inject]
        private UIEvent _uiEvent;

        [Inject]
        private DialogueSettings _dialogueSettings;

        /// <summary>
        /// These destroy listeners are registered before the caller's handlers, but Unity defers
        /// Destroy to the end of the frame, so the later handlers still run on the same click.
        /// </summary>
        void Awake()
        {
            if(closeButton != null)
            {
                closeButton.onClick.AddListener(OnCloseButtonClicked);
            }
            if(blocker != null)
            {
                blocker.onClick.AddListener(OnCloseButtonClicked);
            }
            if (yesButton != null)
            {
                yesButton.onClick.AddListener(OnCloseButtonClicked);
            }

            if (noButton != null)
            {
                noButton.onClick.AddListener(OnCloseButtonClicked);
            }
            
            // Each instance adds itself to the shared static action; OnDestroy must remove it or
            // the action would keep calling a destroyed object.
            OnBackButtonPressed += OnCloseBackButtonClicked;
        }

        /// <summary>
        /// RemoveAllListeners also drops the caller's handlers and the notification lambdas added
        /// during binding.
        /// </summary>
        void OnDestroy()
        {
            if(closeButton != null)
            {
                closeButton.onClick.RemoveAllListeners();
            }
            if(blocker != null)
            {
                blocker.onClick.RemoveAllListeners();
            }
            if (yesButton != null)
            {
                yesButton.onClick.RemoveAllListeners();
            }

            if (noButton != null)
            {
                noButton.onClick.RemoveAllListeners();
            }
            
            OnBackButtonPressed -= OnCloseBackButtonClicked;
        }

        /// <summary>
        /// The order matters: modalId must be set before SetModalView builds the message key.
        /// SetModalView must also run first because it stores the modalType that
        /// SetModalButtonHandler branches on.
        /// </summary>
        public void SetModalDataBinding(string modalId, ModalWindowStruct modalViewData, ModalStruct modalButtonHandlingData){
            this.modalId = modalId;

            SetModalView(modalViewData);
            SetModalButtonHandler(modalButtonHandlingData);
        }

        public void OnCloseButtonClicked()
        {
            Destroy(gameObject);
        }

        public void OnCloseBackButtonClicked()
        {
            // The back path runs the close callback and then destroys the modal, but unlike a
            // notification's close click it does not pop the UI state.
            ActionExtensions.SafeInvokeCallback(OnCloseInBackButton);
            OnCloseButtonClicked();
        }

        private void SetModalView(ModalWindowStruct modalViewData){
            this.modalType = modalViewData.modalType;
            
            // The message always comes from the id: for example, id "notif-ads-failed" reads key
            // "UI-new/modal/notif-ads-failed". The title and button strings in the struct are also
            // treated as keys.
            this.message.text = LocalizationWrapper.GetTranslation("UI-new/modal/" + modalId);
            
            // Only the two dialog types get a title and a yes label; other types keep the prefab's
            // text.
            if (modalType.Equals(EnumModalType.DialogConfirmation) || 
            	modalType.Equals(EnumModalType.DialogChoice)){
                this.title.text = LocalizationWrapper.GetTranslation(modalViewData.title);
                this.yesButtonText.text = LocalizationWrapper.GetTranslation(modalViewData.yesButtonString);
            }
            
            if (modalType.Equals(EnumModalType.DialogChoice)){
                this.noButtonText.text = LocalizationWrapper.GetTranslation(modalViewData.noButtonString);
            }

            if (modalType.Equals(EnumModalType.Notification))
            {
                SetModalImage(modalViewData.imageActorName, modalViewData.imageActorExpression);

                // A lifetime of 0 or less keeps the modal until it is closed; 3 closes it after
                // three seconds of scaled time.
                if (modalViewData.lifetime > 0f)
                {
	                StartCoroutine(AutoCloseModal(modalViewData.lifetime));
                }
            }
        }

        private void SetModalButtonHandler(ModalStruct modalButtonHandlingData){
            // For notifications, the close button and the blocker also pop the active UI state, on
            // top of the destroy added in Awake.
            if (modalType.Equals(EnumModalType.Notification))
            {
                if(closeButton != null){
                    closeButton.onClick.AddListener(() => {
                        _uiEvent.TriggerChangeActiveState(EnumButtonBehavior.PopState);
                    });
                }
                if(blocker != null){
                    blocker.onClick.AddListener(() => {
                        _uiEvent.TriggerChangeActiveState(EnumButtonBehavior.PopState);
                    });
                }
            }

            if(closeButton != null && modalButtonHandlingData.onCloseButtonClicked != null){
                closeButton.onClick.AddListener(modalButtonHandlingData.onCloseButtonClicked);
            }
            
            if(blocker != null && modalButtonHandlingData.onCloseButtonClicked != null){
                blocker.onClick.AddListener(modalButtonHandlingData.onCloseButtonClicked);
            }
            
            // Cleared first so that binding again without a close callback does not keep an
            // earlier one.
            OnCloseInBackButton = null;

            if(modalButtonHandlingData.onCloseButtonClicked != null)
            {
                OnCloseInBackButton = () => {
                    modalButtonHandlingData.onCloseButtonClicked();
                };
            }
                        
            if (modalType.Equals(EnumModalType.DialogConfirmation) || 
            	modalType.Equals(EnumModalType.DialogChoice)){
            		
                // The yes handler is added only for dialog types, and only when both the button
                // and the callback exist.
                if(yesButton != null && modalButtonHandlingData.onYesButtonClicked != null){
                    yesButton.onClick.AddListener(modalButtonHandlingData.onYesButtonClicked);
                }
            }
            
            if (modalType.Equals(EnumModalType.DialogChoice))
            {
                if(noButton != null && modalButtonHandlingData.onNoButtonClicked != null){
                    noButton.onClick.AddListener(modalButtonHandlingData.onNoButtonClicked);
                }
            }
        }

        private void SetModalImage(string actorName, ActorExpression actorExpression)
        {
            // Returns without touching the skeleton when there is no actor or the expression is
            // None, so the prefab's default stays.
            if (string.IsNullOrEmpty(actorName) || actorExpression.Equals(ActorExpression.None)) return;

            // Set skeleton data
            var spineStructData = _dialogueSettings.GetActorSpineStruct(actorName);
            skeletonGraphic.skeletonDataAsset = spineStructData.SkeletonDataAsset;

            // Set the skin
            skeletonGraphic.initialSkinName = spineStructData.initialSkinName;

            // Get portrait animation
            string portraitAnimationName = _dialogueSettings.GetActorPortrait(actorName, actorExpression);
            skeletonGraphic.startingAnimation = portraitAnimationName;
            // Initialize(true) rebuilds the graphic, so the new data asset, skin and starting
            // animation take effect.
            skeletonGraphic.Initialize(true);

        }

        /// <summary>
        /// Pops the UI state before destroying, like a notification close click. If the modal is
        /// closed earlier, destroying the object stops this coroutine.
        /// </summary>
        private IEnumerator AutoCloseModal(float lifetime)
        {
            yield return new WaitForSeconds(lifetime);
            _uiEvent.TriggerChangeActiveState(EnumButtonBehavior.PopState);
            this.OnCloseButtonClicked();
        }
    }
}
