/*
 * Coordinates dialogue playback for a cutscene. Clips register themselves as the current clip and
 * send localised text out through SlateCutsceneEvent. While the track is active, it listens for
 * finish and close events. Finishing a dialogue moves the cutscene time just inside the current
 * clip's end and pauses playback. Closing a dialogue resumes it. Subscriptions are added in
 * OnEnter and removed in OnExit, so the handlers stay attached only while the track is active.
 */
using Slate.ActionClips;
using Fentaza.Dreamscapes;
using Fentaza.Dreamscapes.Cinematics.Manager;
using UnityEngine;
using UnityEngine.Events;

namespace Slate
{
    [DescriptionAttribute("Dialogue Track, works with dialogue system components")]
    [CategoryAttribute("RGT")]
    [UniqueElementAttribute]
    [AttachableAttribute(typeof(ActorGroup))]
    public class DialogueTrack : CutsceneTrack
    {
        [SerializeField] public TextAsset DialogueTextAssets;
        private int currentClipPos;
        ActionClip currentClip;
        
        public CutsceneType CutsceneType;

        protected override bool OnInitialize() {
            return true;
        }

        protected override void OnEnter() {
            SlateCutsceneEvent.OnCloseDialogueEvent += OnDialogueClosed;
            SlateCutsceneEvent.OnFinishDialogueEvent += OnDialogueFinished;
        }

        protected override void OnExit() {
            if (Debug.isDebugBuild) {
                Debug.Log($"Exit dialogue track");
            }
            SlateCutsceneEvent.OnCloseDialogueEvent -= OnDialogueClosed;
            SlateCutsceneEvent.OnFinishDialogueEvent -= OnDialogueFinished;
        }

        /// <summary>
        /// Also called directly by ShowDialogueClip; in that case the id and skipped flag are
        /// ignored.
        /// </summary>
        public void OnDialogueFinished(string id, bool skipped) {
            if (currentClip != null) {
                // Setting the time 0.01 before the clip's end keeps playback inside the clip, so
                // it is not exited yet.
                root.currentTime = (currentClip.endTime - 0.01f);
                
                // currentClip is only ever set through UpdateClip, so it is always a
                // ShowDialogueClip here.
                ShowDialogueClip showDialogueClip = currentClip as ShowDialogueClip;
                showDialogueClip.IsCleared = true;
            }
            root.Pause();
        }

        void OnDialogueClosed(string id, bool skipped) {
            root.Play();
        }

        public void UpdateTime(int currentClipPercentage) {
            // A value of 98 or more pauses the cutscene, and anything lower keeps it playing; for
            // example, 97 plays and 98 pauses.
            if (currentClipPercentage >= 98) {
                root.Pause();
            } else {
                root.Play();
            }
        }

        public void UpdateClip(ShowDialogueClip dialogueClip)
        {
            currentClip = dialogueClip;
        }
        
        public void UpdateText(string dialogueID)
        {
            // Underscores become slashes to form the translation key, so "a_b_c" becomes "a/b/c".
            string translation_key = dialogueID.Replace("_", "/");
            SlateCutsceneEvent.Fire_ChangeDialogue(LocalizationWrapper.GetDialogueTranslation(translation_key, true));
        }
    }
}
