/*
 * Shows one dialogue line and then pauses the cutscene near the clip's end until the dialogue is
 * closed. On enter it registers itself with its track and sends the line's id for translation.
 * Each frame it checks the time, and once it is within 0.15 of the end it asks the track to finish
 * the dialogue, which also sets IsCleared.
 */
using Fentaza.Dreamscapes.Cinematics.Manager;
using UnityEngine;
using UnityEngine.Events;

namespace Slate.ActionClips
{
    [DescriptionAttribute("UI Dialogue Clip can show dialogue text")]
    [CategoryAttribute("RGT")]
    [NameAttribute("Show Dialogue Clip")]
    [AttachableAttribute(typeof(DialogueTrack), typeof(DirectorDialogueTrack))]
    public class ShowDialogueClip : ActorActionClip
    {
        [SerializeField, DialogueIDAttribute] public string TextToShow;
        [HideInInspector] public bool IsCleared;
        [SerializeField, HideInInspector] private float clipLength = 1;
        
        public override float length { get { return clipLength; } set { clipLength = value; } }

        /// <summary>
        /// Both attachable tracks work with this cast, because DirectorDialogueTrack derives from
        /// DialogueTrack.
        /// </summary>
        DialogueTrack track { get { return (DialogueTrack)parent; } }

        protected override bool OnInitialize() {
            // IsCleared is reset here so that the clip can pause the cutscene again on a later
            // run.
            IsCleared = false;
            return true;
        }
        protected override void OnEnter()
        {
            track.UpdateClip(this);
            track.UpdateText(TextToShow);
        }
        
        protected override void OnUpdate(float time) {
            // Once OnDialogueFinished has marked the clip as cleared, later frames skip the check,
            // so the pause happens only once.
            if (IsCleared)
            {
                return;
            }

            // With a length of 1, the check triggers once the time passes 0.85.
            if (time > (length - 0.15f))
            {
                if (Debug.isDebugBuild)
                {
                    Debug.Log("Pause Cutscene");
                }
                track.OnDialogueFinished(string.Empty, false);
            }
        }
    }
}
